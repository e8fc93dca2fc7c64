/*
 * Holds one insurance type, keyed by a byte InsuranceCode. It stores many optional rates and
 * limits as double?, such as BE, BC and BMAX and their Open variants. It also holds address and
 * registration text, and employee and company shares for medical, support, pension and risk. Every
 * field except the code is nullable, so null must be told apart from zero.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class InsuranceType
    {
        public byte InsuranceCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        /// <summary>
        /// BE, BC, BMAX, VE, VC and VMAX each have an Open counterpart below. The two sets are
        /// separate values with no link between them here.
        /// </summary>
        public double? BE { get; set; }
        public double? BC { get; set; }
        public double? BMAX { get; set; }
        public double? VE { get; set; }
        public double? VC { get; set; }
        public double? VMAX { get; set; }
        public double? BEOpen { get; set; }
        public double? BCOpen { get; set; }
        public double? BMAXOpen { get; set; }
        public double? VEOpen { get; set; }
        public double? VCOpen { get; set; }
        public double? VMAXOpen { get; set; }
        public double? PercentOfSC { get; set; }
        /// <summary>
        /// The address and company details are free text with no format enforced here.
        /// </summary>
        public string Area { get; set; }
        public string Office { get; set; }
        public string CompanyName { get; set; }
        public string HrManager { get; set; }
        public string LowStatus { get; set; }
        public string BuildingNumber { get; set; }
        public string StreetName { get; set; }
        public string Village { get; set; }
        public string Section { get; set; }
        public string City { get; set; }
        public string Insurnumber { get; set; }
        public DateTime? MyDate { get; set; }
        public bool? AsBe { get; set; }
        public bool? Confess { get; set; }
        public int? MinimumDaysToCalculateInCaseOfResignation { get; set; }
        public double? MedicalBasicEmployee { get; set; }
        public double? MedicalBasicCompany { get; set; }
        public double? MedicalVariableEmployee { get; set; }
        public double? MedicalVariableCompany { get; set; }
        public double? PercentOfPool { get; set; }
        public int? InsuranceForm { get; set; }
        public double? MinimumBasic { get; set; }
        public double? MinimumTotalInsurance { get; set; }
        /// <summary>
        /// MandatoryNationality is a byte?, the same width as the byte NationalityCode.
        /// </summary>
        public byte? MandatoryNationality { get; set; }
        public double? SupportEmployee { get; set; }
        public double? SupportCompany { get; set; }
        public double? PensionEmployee { get; set; }
        public double? PensionCompany { get; set; }
        public double? RiskEmployee { get; set; }
        public double? RiskCompany { get; set; }
    }
}
