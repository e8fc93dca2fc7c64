/*
 * Holds one division as a plain data object with no behavior: a text DivisionCode, Name and
 * Arabic_Name, a required Closed flag, and a set of optional role and grouping codes. Since
 * nothing here checks values, every rule about them lives in the code that fills or reads the
 * object.
 */
using System;

namespace BLL.TransferData.Basic_Data
{
    /// <summary>
    /// Closed is not nullable: the destination existence check reads Closed as int, which throws on
    /// NULL.
    /// </summary>
    public class Division
    {
        public string DivisionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool Closed { get; set; }
        /// <summary>
        /// Nullable byte, so it holds 0 to 255 or null.
        /// </summary>
        public byte? MandatoryLocation { get; set; }
        public int? ManagerCode { get; set; }
        public int? PersonalManagerCode { get; set; }
        public int? HRManagerCode { get; set; }
        public int? ChiefAccountantCode { get; set; }
        public int? FinancialControlerCode { get; set; }
        public int? GeneralManagerCode { get; set; }
        public int? GovernmentRelationsOfficer { get; set; }
        public int? DirectorOfHumanResourcesCode { get; set; }
        /// <summary>
        /// FatherCode is text, like DivisionCode, while the role codes around it are nullable ints.
        /// </summary>
        public string FatherCode { get; set; }
        public int? AccountantCode { get; set; }
        public int? PayrollCode { get; set; }
        public int? AccountsPayable1Code { get; set; }
        public int? AccountsPayable2Code { get; set; }
        public int? DivisionGroupCode { get; set; }
    }
}
