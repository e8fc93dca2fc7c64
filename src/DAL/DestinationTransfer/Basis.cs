/*
 * Holds one band, keyed by an int BandCode. Apart from the code, Name and Arabic_Name, every field
 * is nullable: mostly flags, plus a few amounts, grouping codes and text. Null must therefore be
 * handled apart from false or zero.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class Basis
    {
        public int BandCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Taxable { get; set; }
        public bool? offset { get; set; }
        public bool? ServReturn { get; set; }
        public bool? Insurable { get; set; }
        public bool? DayRate { get; set; }
        /// <summary>
        /// TaxFree and TaxFreePer are separate double? values, and nothing here relates one to the
        /// other.
        /// </summary>
        public double? TaxFree { get; set; }
        public double? TaxFreePer { get; set; }
        public bool? Basic { get; set; }
        public bool? Free12 { get; set; }
        public bool? Daily { get; set; }
        public bool? Mandatory { get; set; }
        public bool? Mandatory_E { get; set; }
        public bool? Hide { get; set; }
        /// <summary>
        /// AccountCode and CostCenter are text, unlike the numeric codes that follow.
        /// </summary>
        public string AccountCode { get; set; }
        public string CostCenter { get; set; }
        public bool? OutofTotal { get; set; }
        public int? CollectIn { get; set; }
        public int? CollectInEx { get; set; }
        public bool? Used { get; set; }
        public bool? HideInRegister { get; set; }
        public int? CollectInWithReg { get; set; }
        public int? SortWithReg { get; set; }
        public int? TaxSheetCode { get; set; }
        public bool? MonthlyAudit { get; set; }
        public bool? OutOfJv { get; set; }
        public bool? BelongTaxs { get; set; }
        public int? PaySlipBox { get; set; }
        /// <summary>
        /// Factor is double?, so fractional values fit.
        /// </summary>
        public double? Factor { get; set; }
        public bool? SystemEffect { get; set; }
    }
}
