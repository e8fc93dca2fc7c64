/*
 * Copies changed rows of many payroll tables from the source database into the destination, one
 * table for each method. Each wrapper names a table and its key columns and passes them to
 * TransferTable. TransferTable reads the filtered source rows as dictionaries, drops MDT, and then
 * for each row updates the destination rows whose keys match or inserts a new one. The two yearly
 * result transfers first ensure that year's table exists through CheckResultTablefound, and then
 * filter by the salary date's year and month instead of by MDT. Failures inside TransferTable are
 * logged per row or per table through CreateErrorFileAndWritErro and are not rethrown.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BLL.TransferData
{
    public partial class TransferBasicDataRepositry : BaseRepository
    {
        #region Table transfers
        /// <summary>
        /// Each wrapper passes a table name and its comma-separated key columns. CallerMemberName
        /// fills transferName with the wrapper's own name, for example "CostCenterTransfer", so an
        /// error log shows which table failed.
        /// </summary>
        private void CostCenterTransfer() { TransferTable("CostCenters", "CostCenterCode"); }
        private void PrefixTypesTransfer() { TransferTable("PrefixTypes", "PrefixTypeCode"); }
        private void SectionGroupsTransfer() { TransferTable("SectionGroups", "SectionGroupCode"); }
        private void PositionGroupsTransfer() { TransferTable("PositionGroups", "PositionGroupCode"); }
        private void DocumentsTypesTransfer() { TransferTable("DocumentsTypes", "DocumentTypeCode"); }
        private void ProjectTransfer() { TransferTable("Projects", "ProjectCode"); }
        private void SubContractGroupsTransfer() { TransferTable("SubContractGroups", "SubContractGroupCode"); }
        /// <summary>
        /// A table keyed by EmployeeCode alone is matched per employee, so one source row updates
        /// every destination row of that employee.
        /// </summary>
        private void EmployeesSubContractsTransfer() { TransferTable("EmployeesSubContracts", "EmployeeCode"); }
        private void Org4Transfer() { TransferTable("Org4", "Org4Code"); }
        private void Org5Transfer() { TransferTable("Org5", "Org5Code"); }
        private void Org6Transfer() { TransferTable("Org6", "Org6Code"); }
        private void Org7Transfer() { TransferTable("Org7", "Org7Code"); }
        private void EmployeeGradesTransfer() { TransferTable("EmployeeGrades", "EmployeeGradeCode"); }
        private void ShiftsTypesTransfer() { TransferTable("ShiftsTypes", "ShiftTypeCode"); }
        /// <summary>
        /// Tables keyed by Serial match source and destination rows on that column only, and the
        /// insert copies the source serial as it is.
        /// </summary>
        private void RelativesTransfer() { TransferTable("Relatives", "Serial"); }
        private void HealthInsuranceTypeTransfer() { TransferTable("HealthInsuranceTypes", "HealthInsuranceTypeCode"); }
        private void RelativeTypesTransfer() { TransferTable("RelativeTypes", "RelativeTypeCode"); }
        private void MilitaryTransfer() { TransferTable("Military", "MilitaryCode"); }
        private void CitiesTransfer() { TransferTable("Cities", "CityCode"); }
        private void IDTypesTransfer() { TransferTable("IDTypes", "IDTypeCode"); }
        private void TimmPermissionTypeTransfer() { TransferTable("TimePermissionsTypes", "TimePermissionsSystemTypeCode"); }
        /// <summary>
        /// A composite key such as "PYear,Period" is split on commas, so the names must contain no
        /// spaces. " Period" would turn into the parameter "@ Period" and break the statement.
        /// </summary>
        private void ClosingTransfer() { TransferTable("Closing", "PYear,Period"); }
        private void SocialInsuranceTransfer() { TransferTable("SocialInsurance", "EmployeeCode"); }
        private void AirlinesTransfer() { TransferTable("Airlines", "AirlineCode"); }
        private void AirlinesCompanyTransfer() { TransferTable("AirlinesCompany", "AirlinesCompanyCode"); }
        private void AirTicketConditionTransfer() { TransferTable("AirTicketCondition", "AirTicketConditionCode"); }
        private void BudgetTransfer() { TransferTable("Budget", "Serial"); }
        /// <summary>
        /// Rows match on both CurrencyCode and RateDate, so a new rate date adds a row and does not
        /// overwrite the currency's earlier rate.
        /// </summary>
        private void CurrenciesRatesTransfer() { TransferTable("CurrenciesRates", "CurrencyCode,RateDate"); }
        private void ResidenceTypeTransfer() { TransferTable("ResidenceTypes", "ResidenceTypeCode"); }
        private void CalculateTypesTransfer() { TransferTable("CalculateTypes", "CalculateTypeCode"); }

        /// <summary>
        /// Like most wrappers, this one takes only the rows whose MDT falls on or after getDate's
        /// day.
        /// </summary>
        private void EmployeeDataTransfer() { TransferTable("EmployeeData", "EmployeeCode"); }
        private void FoundationsTransfer() { TransferTable("Foundations", "FoundationCode"); }
        private void EstablishmentsTransfer() { TransferTable("Establishments", "EstablishmentCode"); }
        private void EmployeeLaborOfficeTransfer() { TransferTable("EmployeeLaborOffice", "EmployeeCode"); }

        /// <summary>
        /// WorkCube rows are matched by Serial, just as the other Serial-keyed tables are.
        /// </summary>
        private void WorkCubeTransfer() { TransferTable("WorkCube", "Serial"); }
        private void SectionsCloseTransfer() { TransferTable("SectionsClose", "SectionCode,PYear,Period"); }
        private void RequiredDocumentsTypesTransfer() { TransferTable("RequiredDocumentsTypes", "RequiredDocumentTypeCode"); }
        private void RequiredDocumentsTransfer() { TransferTable("RequiredDocuments", "Serial"); }
        private void Offset12Transfer() { TransferTable("Offset12", "EmployeeCode,PYear"); }
        private void InstallmentTransfer() { TransferTable("Installment", "Serial"); }
        private void InstallmentDetailsTransfer() { TransferTable("InstallmentDetails", "Serial,InstallmentNumber"); }
        private void HousingTypesTransfer() { TransferTable("HousingTypes", "HousingTypeCode"); }
        private void HousingBuildingsTransfer() { TransferTable("HousingBuildings", "BuildingCode"); }
        private void HousingTransactionTransfer() { TransferTable("HousingTransaction", "Serial"); }
        private void HealthCardTransfer() { TransferTable("HealthCard", "EmployeeCode"); }
        private void EmployeeCriminalInvestigationTransfer() { TransferTable("EmployeeCriminalInvestigation", "EmployeeCode"); }
        private void MarineCertificateTransfer() { TransferTable("MarineCertificate", "EmployeeCode"); }
        private void RescueCertificateTransfer() { TransferTable("RescueCertificate", "EmployeeCode"); }
        private void SkillTestCertificateTransfer() { TransferTable("SkillTestCertificate", "EmployeeCode"); }
        private void WorkPermissionsTransfer() { TransferTable("WorkPermissions", "EmployeeCode"); }
        private void EmployeeDrivingLicenceTransfer() { TransferTable("EmployeeDrivingLicence", "EmployeeCode"); }
        private void CoursesTypesTransfer() { TransferTable("CoursesTypes", "CourseTypeCode"); }
        private void CoursesTransfer() { TransferTable("Courses", "CourseCode"); }
        private void CoursesPlanningTransfer() { TransferTable("CoursesPlanning", "Serial"); }

        /// <summary>
        /// The pay results of the salary date's year and month, from that year's ResultNet table.
        /// </summary>
        private void ResultNetTransfer(DateTime salaryDate)
        {
            // For a salary date in month 3 of year Y, the table is ResultNetY and the rows taken
            // are those with PYear=Y and Period=3.
            string tableName = "ResultNet" + salaryDate.Year, keys = "EmployeeCode,PYear,Period";
            // If the table is missing it is created with EmployeeCode, PYear, Period and a
            // nullable Net, with the primary key on the same three columns the transfer matches
            // on.
            CheckResultTablefound(tableName, "[Net] [float] NULL", keys);
            // Passing a filter and a param replaces the default MDT filter, so every row of the
            // period is sent again on each run, not only the changed rows.
            TransferTable(tableName, keys, "PYear=@year and Period=@period", new { year = salaryDate.Year, period = salaryDate.Month });
        }
        private void ResultsTransfer(DateTime salaryDate)
        {
            // Results keys add BandCode, so a period holds one row per employee per band.
            string tableName = "Results" + salaryDate.Year, keys = "EmployeeCode,PYear,Period,BandCode";
            // The created table adds a non-null BandCode and a nullable float Amount, and its
            // primary key includes BandCode.
            CheckResultTablefound(tableName, "[BandCode] [int] NOT NULL, [Amount] [float] NULL", keys);
            TransferTable(tableName, keys, "PYear=@year and Period=@period", new { year = salaryDate.Year, period = salaryDate.Month });
        }
        /// <summary>
        /// ResultNetExtension is not split by year and uses the default change filter.
        /// </summary>
        private void ResultNetExtensionTransfer() { TransferTable("ResultNetExtension", "EmployeeCode,PYear,Period"); }

        /// <summary>
        /// Creates the year's pay result table in the destination when it is missing: EmployeeCode,
        /// PYear and Period, then the given columns, keyed by the transfer's key columns. Any other
        /// failure is left to the transfer, which logs it.
        /// </summary>
        private void CheckResultTablefound(string tableName, string columns, string keys)
        {
            try
            {
                // Because of where 1=0 the probe returns no rows, and it fails only when the table
                // cannot be read.
                using (IDbConnection dbModelCon = new SqlConnection(DestinationConnection))
                    dbModelCon.Query<int>($@"SELECT  EmployeeCode  from {tableName} where 1=0");
            }
            catch (SqlException SQLEx) when (SQLEx.Message.Contains("Invalid object name") || SQLEx.Number == 208)
            {
                // Error 208 is SQL Server's invalid object name. The table name, columns and keys
                // are placed directly into the SQL text, so they must be fixed strings like those
                // the two callers pass.
                using (IDbConnection dbModelCon = new SqlConnection(DestinationConnection))
                    dbModelCon.Execute($@" create table {tableName}(
	[EmployeeCode] [int] NOT NULL,
	[PYear] [int] NOT NULL,
	[Period] [int] NOT NULL,
	{columns},
	PRIMARY KEY ({keys})
) ON [PRIMARY]");
            }
        }

        /// <summary>
        /// Copies the source rows of a table that pass the filter (by default those changed since
        /// getDate.Date) into the same table of the destination: a row whose key columns match is
        /// updated, any other is inserted. A failing row is logged and the loop goes on.
        /// </summary>
        private void TransferTable(string tableName, string keys, string filter = "MDT>=@mdt", object param = null, [CallerMemberName] string transferName = null)
        {
            // Source rows are fully loaded into memory before the destination connection opens, so
            // the two connections are never open together.
            try
            {
                //Take from Source DB
                List<IDictionary<string, object>> rows;
                // Each Dapper row is cast to a dictionary so that columns can be read and removed
                // by name. By default @mdt is getDate.Date, the start of that day, so rows changed
                // earlier that day are taken again on every run that day.
                using (IDbConnection db = new SqlConnection(SourceConnection))
                    rows = db.Query("SELECT * from dbo." + tableName + " where " + filter, param ?? new { mdt = getDate.Date })
                        .Select(row => (IDictionary<string, object>)row).ToList();
                // MDT marks the change in the source only; as in the other transfers it is not copied.
                rows.ForEach(row => row.Remove("MDT"));

                //Save In Destination DB
                var keyColumns = keys.Split(',');
                // For the keys "PYear,Period" this builds "[PYear]=@PYear and [Period]=@Period".
                // Each key has to be a column the source returned, or its parameter will be
                // missing.
                var where = string.Join(" and ", keyColumns.Select(key => "[" + key + "]=@" + key));
                using (IDbConnection db = new SqlConnection(DestinationConnection))
                    foreach (var row in rows)
                    {
                        try
                        {
                            // The row's own column values serve as the parameters of the lookup,
                            // the update and the insert alike.
                            var values = new DynamicParameters(row);
                            // Only the count is used: zero means insert and anything more means
                            // update. Count enumerates every matching row that the query returns.
                            var count = db.Query("SELECT " + keyColumns[0] + " from dbo." + tableName + " where " + where, values).Count();
                            // A row whose columns are all key columns has nothing to update.
                            if (count > 0 && row.Keys.Except(keyColumns).Any())
                            {
                                // Every non-key column is set, so destination columns the source
                                // lacks keep their values. A source column that the destination
                                // lacks makes the statement fail, and the row is then logged.
                                var columns = row.Keys.Except(keyColumns).Select(column => "[" + column + "]=@" + column);
                                db.Execute("Update dbo." + tableName + " set " + string.Join(",", columns) + " where " + where, values);
                            }
                            else if (count == 0)
                            {
                                // The insert lists every source column except MDT, so any
                                // destination column left out gets its default or null.
                                db.Execute("INSERT INTO dbo." + tableName + " (" + string.Join(",", row.Keys.Select(column => "[" + column + "]")) + ") VALUES(" + string.Join(",", row.Keys.Select(column => "@" + column)) + ")", values);
                            }
                        }
                        catch (Exception exception)
                        {
                            // A failed row is logged under the wrapper's name and the next row is
                            // tried. Rows written earlier stay in place, because no transaction
                            // wraps the loop.
                            CreateErrorFileAndWritErro(exception, " In " + transferName + " List on Time:  ");
                        }
                    }
            }
            catch (Exception exception)
            {
                // Everything that can fail here, such as the key split, the source read or a
                // connection opening, happens before any row is written, so nothing of this table
                // is copied.
                CreateErrorFileAndWritErro(exception, " In " + transferName + " on Time:  ");
            }
        }
        #endregion
    }
}
