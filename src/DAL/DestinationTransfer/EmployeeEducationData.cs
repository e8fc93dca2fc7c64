/*
 * Holds one employee's education: the required EmployeeCode, optional university, faculty,
 * qualification, specialization and grade codes, gradeYear, and a text description.
 */
using System;

namespace DAL.DestinationTransfer
{
    public class EmployeeEducationData
    {
        public int EmployeeCode { get; set; }
        public int? UniversityCode { get; set; }
        public int? FacultyCode { get; set; }
        public int? QualificationCode { get; set; }
        public int? SpecializationCode { get; set; }
        public int? GradeCode { get; set; }
        public int? gradeYear { get; set; }
        public string EducationDescription { get; set; }
    }
}
