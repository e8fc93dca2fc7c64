/*
 * Flat data holder for a resignation request with its department and HR approval, its creation,
 * change and posting details, and an attachment path. Only the request and employee codes are
 * non-nullable.
 */
using System;

namespace DAL.TransferData
{
    public class ResignationRequest
    {
        public int ResignationRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        /// <summary>
        /// Each date has a separate string twin ending in Hijri, and the class derives neither one
        /// from the other.
        /// </summary>
        public DateTime? ResignationDate { get; set; }
        public string ResignationDateHijri { get; set; }
        public string Comment { get; set; }
        public int? ResignationCode { get; set; }
        public int? TrackCode { get; set; }
        public byte? DepartmentApproval { get; set; }
        public long? CancelRequestNumber { get; set; }
        /// <summary>
        /// HR approval is a nullable byte with its own user, date and comment, kept apart from
        /// DepartmentApproval above.
        /// </summary>
        public byte? HRApproval { get; set; }
        public int? HRApprovalUserCode { get; set; }
        public DateTime? HRApprovalDate { get; set; }
        public string HRApprovalComment { get; set; }
        public string HRApprovalDateHijri { get; set; }
        public int? CreatedBy { get; set; }
        public string CreatedByUserName { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public bool? Closed { get; set; }
        public byte? MainType { get; set; }
        public int? ModifiedBy { get; set; }
        public string ModifiedByUserName { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public DateTime? PostingDate { get; set; }
        public string PostingDateHijri { get; set; }
        /// <summary>
        /// The attachment path is only a string, and nothing here checks that the file exists.
        /// </summary>
        public string AttachementFilePath { get; set; }
        public DateTime? MDT { get; set; }
    }
}
