-- Destination database schema (T-SQL), the tables and columns that the transfer jobs use.

CREATE TABLE [dbo].[Basis](
	[BandCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Taxable] [bit] NULL,
	[offset] [bit] NULL,
	[ServReturn] [bit] NULL,
	[Insurable] [bit] NULL,
	[DayRate] [bit] NULL,
	[TaxFree] [float] NULL,
	[TaxFreePer] [float] NULL,
	[Basic] [bit] NULL,
	[Free12] [bit] NULL,
	[Daily] [bit] NULL,
	[Mandatory] [bit] NULL,
	[Mandatory_E] [bit] NULL,
	[Hide] [bit] NULL,
	[AccountCode] [nvarchar](15) NULL,
	[CostCenter] [nvarchar](10) NULL,
	[OutofTotal] [bit] NULL,
	[CollectIn] [int] NULL,
	[CollectInEx] [int] NULL,
	[Used] [bit] NULL,
	[HideInRegister] [bit] NULL,
	[CollectInWithReg] [int] NULL,
	[SortWithReg] [int] NULL,
	[TaxSheetCode] [int] NULL,
	[MonthlyAudit] [bit] NULL,
	[OutOfJv] [bit] NULL,
	[BelongTaxs] [bit] NULL,
	[PaySlipBox] [int] NULL,
	[Factor] [float] NULL,
	[SystemEffect] [bit] NULL,
	PRIMARY KEY ([BandCode])
)
GO

CREATE TABLE [dbo].[Divisions](
	[DivisionCode] [nvarchar](20) NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Closed] [bit] NULL,
	[MandatoryLocation] [tinyint] NULL,
	[ManagerCode] [int] NULL,
	[PersonalManagerCode] [int] NULL,
	[HRManagerCode] [int] NULL,
	[ChiefAccountantCode] [int] NULL,
	[FinancialControlerCode] [int] NULL,
	[GeneralManagerCode] [int] NULL,
	[GovernmentRelationsOfficer] [int] NULL,
	[DirectorOfHumanResourcesCode] [int] NULL,
	[FatherCode] [nvarchar](20) NULL,
	[AccountantCode] [int] NULL,
	[PayrollCode] [int] NULL,
	[AccountsPayable1Code] [int] NULL,
	[AccountsPayable2Code] [int] NULL,
	[DivisionGroupCode] [int] NULL,
	PRIMARY KEY ([DivisionCode])
)
GO

CREATE TABLE [dbo].[Departments](
	[DepartmentCode] [nvarchar](20) NOT NULL,
	[DivisionCode] [nvarchar](20) NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Closed] [bit] NULL,
	[ManagerCode] [int] NULL,
	[TempSort] [int] NULL,
	[DepartmentGroupCode] [int] NULL,
	PRIMARY KEY ([DepartmentCode])
)
GO

CREATE TABLE [dbo].[Sections](
	[SectionCode] [nvarchar](20) NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Closed] [bit] NULL,
	[DepartmentCode] [nvarchar](20) NULL,
	[ManagerCode] [int] NULL,
	[ManagerCode2] [int] NULL,
	[SectionGroupCode] [int] NULL,
	[CentralCode] [int] NULL,
	PRIMARY KEY ([SectionCode])
)
GO

CREATE TABLE [dbo].[Levels](
	[LevelCode] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([LevelCode])
)
GO

CREATE TABLE [dbo].[InsuranceTypes](
	[InsuranceCode] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[BE] [float] NULL,
	[BC] [float] NULL,
	[BMAX] [float] NULL,
	[VE] [float] NULL,
	[VC] [float] NULL,
	[VMAX] [float] NULL,
	[BEOpen] [float] NULL,
	[BCOpen] [float] NULL,
	[BMAXOpen] [float] NULL,
	[VEOpen] [float] NULL,
	[VCOpen] [float] NULL,
	[VMAXOpen] [float] NULL,
	[PercentOfSC] [float] NULL,
	[Area] [nvarchar](100) NULL,
	[Office] [nvarchar](100) NULL,
	[CompanyName] [nvarchar](100) NULL,
	[HrManager] [nvarchar](100) NULL,
	[LowStatus] [nvarchar](100) NULL,
	[BuildingNumber] [nvarchar](50) NULL,
	[StreetName] [nvarchar](100) NULL,
	[Village] [nvarchar](100) NULL,
	[Section] [nvarchar](100) NULL,
	[City] [nvarchar](100) NULL,
	[Insurnumber] [nvarchar](50) NULL,
	[MyDate] [datetime] NULL,
	[AsBe] [bit] NULL,
	[Confess] [bit] NULL,
	[MinimumDaysToCalculateInCaseOfResignation] [int] NULL,
	[MedicalBasicEmployee] [float] NULL,
	[MedicalBasicCompany] [float] NULL,
	[MedicalVariableEmployee] [float] NULL,
	[MedicalVariableCompany] [float] NULL,
	[PercentOfPool] [float] NULL,
	[InsuranceForm] [int] NULL,
	[MinimumBasic] [float] NULL,
	[MinimumTotalInsurance] [float] NULL,
	[MandatoryNationality] [tinyint] NULL,
	[SupportEmployee] [float] NULL,
	[SupportCompany] [float] NULL,
	[PensionEmployee] [float] NULL,
	[PensionCompany] [float] NULL,
	[RiskEmployee] [float] NULL,
	[RiskCompany] [float] NULL,
	PRIMARY KEY ([InsuranceCode])
)
GO

CREATE TABLE [dbo].[Insurer](
	[InsurerCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([InsurerCode])
)
GO

CREATE TABLE [dbo].[GeneralTypes](
	[GeneralTypeCode] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[ManagerCode] [int] NULL,
	PRIMARY KEY ([GeneralTypeCode])
)
GO

CREATE TABLE [dbo].[Currencies](
	[CurrencyCode] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Serial] [int] NULL,
	PRIMARY KEY ([CurrencyCode])
)
GO

CREATE TABLE [dbo].[Nationality](
	[NationalityCode] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[NationalityType] [tinyint] NULL,
	[Serial] [int] NULL,
	PRIMARY KEY ([NationalityCode])
)
GO

CREATE TABLE [dbo].[MaritalStatus](
	[MaritalCode] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Serial] [int] NULL,
	PRIMARY KEY ([MaritalCode])
)
GO

CREATE TABLE [dbo].[Location](
	[LocationCode] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[IsMain] [bit] NULL,
	[ManagerCode] [int] NULL,
	PRIMARY KEY ([LocationCode])
)
GO

CREATE TABLE [dbo].[Positions](
	[PositionCode] [nvarchar](30) NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[MaximumSalary] [float] NULL,
	[MinimumSalary] [float] NULL,
	[LevelCode] [tinyint] NULL,
	[PositionGroupCode] [int] NULL,
	[CentralCode] [int] NULL,
	[BudgetSalary] [float] NULL,
	PRIMARY KEY ([PositionCode])
)
GO

CREATE TABLE [dbo].[Contract](
	[ContractCode] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Period] [int] NULL,
	[Probation] [int] NULL,
	[ProbationDurationByDays] [int] NULL,
	[WDName] [nvarchar](100) NULL,
	[FixedTerm] [bit] NULL,
	[Closed] [bit] NULL,
	[ContractGroupCode] [int] NULL,
	PRIMARY KEY ([ContractCode])
)
GO

CREATE TABLE [dbo].[VacationType](
	[VacationCode] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Abbreviation] [nvarchar](10) NULL,
	[discount] [float] NULL,
	[BandCode] [int] NULL,
	[AnnalLessenDue] [bit] NULL,
	[DayoffLessenDue] [bit] NULL,
	[HolidayLessenDue] [bit] NULL,
	[ByRequest] [bit] NULL,
	[MYColor] [int] NULL,
	[Closed] [bit] NULL,
	[FinanceEffect] [bit] NULL,
	[ConnectWithBus] [bit] NULL,
	[DeductH] [bit] NULL,
	[TransportationAllowance] [bit] NULL,
	[VacationCollectCode] [int] NULL,
	[HidInDiscrepancy] [bit] NULL,
	[Present] [bit] NULL,
	[RequestSystem] [bit] NULL,
	[HidinAttendanceSystem] [bit] NULL,
	[OutofHolidayPayment] [bit] NULL,
	[AutomaticPenalty] [bit] NULL,
	[ExceptionDaysPerYear] [float] NULL,
	[HidingInLeavesView] [bit] NULL,
	[FlexibleTimeTaken] [bit] NULL,
	[AnnalLessenInCaseMoreDays] [bit] NULL,
	[DayoffLessenInCaseMoreDays] [bit] NULL,
	[HolidayLessenInCaseMoreDays] [bit] NULL,
	[DeductThisDaysInEndOfServiceReward] [bit] NULL,
	[DeductThisDaysInEndOfVacationBalance] [bit] NULL,
	[VirtualWorkingHours] [float] NULL,
	[OutOfTotalAvailableHours] [bit] NULL,
	[ForShowOnlyInAttendanceSystem] [bit] NULL,
	[DropHolidayBalance] [bit] NULL,
	[MaximumDaysConsumedPerYear] [float] NULL,
	[DeductionDays] [float] NULL,
	[HidInAttendanceSystemTemporary] [bit] NULL,
	[WDName] [nvarchar](100) NULL,
	[OutOfImportAttendanceSheet] [bit] NULL,
	[AccountHours] [nvarchar](15) NULL,
	[ConvertToPresentLetterInAttendanceSystem] [bit] NULL,
	[YealyEvaluationPoint] [float] NULL,
	[YealyEvaluationExemption] [bit] NULL,
	[DeductThisDaysWithPayWayByDays] [bit] NULL,
	[TheMinimumNumberOfDaysAtATime] [float] NULL,
	[TheMaximumNumberOfDaysAtATime] [float] NULL,
	[BonusEffect] [bit] NULL,
	[MandatoryComment] [bit] NULL,
	[AttachedFileMandatory] [bit] NULL,
	[FixedNumberOfDays] [float] NULL,
	PRIMARY KEY ([VacationCode])
)
GO

CREATE TABLE [dbo].[TimePermissionsKinds](
	[ComeLateOrOutEarly] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([ComeLateOrOutEarly])
)
GO

CREATE TABLE [dbo].[ResignationReasons](
	[ResignationCode] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[GeneralTerminatedCode] [int] NULL,
	[NotCalculatedWithTurnover] [bit] NULL,
	PRIMARY KEY ([ResignationCode])
)
GO

CREATE TABLE [dbo].[HRStatus](
	[HRStatusCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[PayStatusCode] [int] NULL,
	[OutOfAttendanceMachine] [bit] NULL,
	[OutOfCount] [bit] NULL,
	[OutOfAttendanceSystem] [bit] NULL,
	[TerminatedProcedure] [bit] NULL,
	[StatusProcedureCode] [int] NULL,
	[HRActive] [bit] NULL,
	PRIMARY KEY ([HRStatusCode])
)
GO

CREATE TABLE [dbo].[VacationCalculationWays](
	[VacationCalcCode] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[LessThanTen] [float] NULL,
	[CalculateAccordCode] [int] NULL,
	PRIMARY KEY ([VacationCalcCode])
)
GO

CREATE TABLE [dbo].[HolidaysMap](
	[DayDate] [datetime] NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Type] [tinyint] NULL,
	[MyYear] [int] NULL,
	[OnlyReligionCode] [tinyint] NULL,
	[DayDateHijri] [nvarchar](10) NULL
)
GO

CREATE TABLE [dbo].[TimeScheduleTypes](
	[TimeScheduleTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[DayoffNumber1] [tinyint] NULL,
	[DayoffNumber2] [tinyint] NULL,
	[OutOfAutomaticSetWeekendDayInAttendanceSheet] [bit] NULL,
	PRIMARY KEY ([TimeScheduleTypeCode])
)
GO

CREATE TABLE [dbo].[AirTicketDue](
	[EmployeeCode] [int] NOT NULL,
	[AirlineCode] [int] NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[PromotionReasons](
	[PromotionReasonCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[SocialIncrease] [bit] NULL,
	PRIMARY KEY ([PromotionReasonCode])
)
GO

CREATE TABLE [dbo].[PenaltyCategories](
	[PenaltyCategoryCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Closed] [bit] NULL,
	[MDT] [datetime] NULL,
	PRIMARY KEY ([PenaltyCategoryCode])
)
GO

CREATE TABLE [dbo].[PenaltiesList](
	[PenaltyCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Amount1] [float] NULL,
	[Amount2] [float] NULL,
	[Amount3] [float] NULL,
	[Amount4] [float] NULL,
	[AmountValue] [bit] NULL,
	[Closed] [bit] NULL,
	[PenaltyCategoryCode] [int] NULL,
	PRIMARY KEY ([PenaltyCode])
)
GO

CREATE TABLE [dbo].[Penalties](
	[Serial] [float] NOT NULL,
	[EmployeeCode] [int] NULL,
	[PenaltyCode] [int] NULL,
	[Once] [bit] NULL,
	[Date] [datetime] NULL,
	[Amount] [float] NULL,
	[Period] [tinyint] NULL,
	[PYear] [int] NULL,
	[Closed] [bit] NULL,
	[ExpirationDate] [datetime] NULL,
	PRIMARY KEY ([Serial])
)
GO

CREATE TABLE [dbo].[Religion](
	[ReligionCode] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([ReligionCode])
)
GO

CREATE TABLE [dbo].[Banks](
	[BankCode] [tinyint] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[BankNet] [bit] NULL,
	[StringNet] [nvarchar](100) NULL,
	[AccountNumber] [nvarchar](50) NULL,
	[CompanyCode] [nvarchar](50) NULL,
	[CurrencyCode] [tinyint] NULL,
	[Stop] [bit] NULL,
	[NetSalariesAccount] [nvarchar](50) NULL,
	PRIMARY KEY ([BankCode])
)
GO

CREATE TABLE [dbo].[EmailTemplate](
	[EmailTemplateCode] [int] NOT NULL,
	[Subject] [nvarchar](500) NULL,
	[Body] [nvarchar](max) NULL,
	PRIMARY KEY ([EmailTemplateCode])
)
GO

CREATE TABLE [dbo].[ConfigParameter](
	[ConfigKey] [nvarchar](100) NOT NULL,
	[ConfigValue] [nvarchar](max) NULL,
	PRIMARY KEY ([ConfigKey])
)
GO

CREATE TABLE [dbo].[MilitaryData](
	[EmployeeCode] [int] NOT NULL,
	[MilitaryCode] [int] NULL,
	[CityCode] [int] NULL,
	[MilitaryDate] [datetime] NULL,
	[MilitaryExpireDate] [datetime] NULL,
	[District] [nvarchar](50) NULL,
	[CertificationNumber] [nvarchar](50) NULL,
	[IssueDateHijri] [nvarchar](10) NULL,
	[ExpireDateHijri] [nvarchar](10) NULL,
	[MilitaryDateHijri] [nvarchar](10) NULL,
	[MilitaryExpireDateHijri] [nvarchar](10) NULL,
	[MilitaryInformation] [nvarchar](255) NULL,
	[MilitaryNotes] [nvarchar](255) NULL,
	[StandbyExpireDate] [datetime] NULL,
	[StandbyExpireDateHijri] [nvarchar](10) NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[StaffRoomsTypes](
	[RoomTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([RoomTypeCode])
)
GO

CREATE TABLE [dbo].[StaffRooms](
	[RoomNumber] [nvarchar](50) NOT NULL,
	[RoomTypeCode] [int] NOT NULL,
	[Capacity] [int] NULL,
	[MaximumCapacity] [int] NULL,
	[Place] [nvarchar](100) NULL,
	[ActualCapacity] [int] NULL,
	[BuildingCode] [int] NULL,
	[DepartmentCode] [nvarchar](20) NULL,
	[Closed] [bit] NULL,
	PRIMARY KEY ([RoomNumber])
)
GO

CREATE TABLE [dbo].[ShiftSection](
	[ShiftCode] [int] NOT NULL,
	[SectionCode] [nvarchar](20) NOT NULL,
	[Available] [bit] NULL,
	PRIMARY KEY ([ShiftCode], [SectionCode])
)
GO

CREATE TABLE [dbo].[TimePermissionsTypes](
	[TimePermissionsSystemTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([TimePermissionsSystemTypeCode])
)
GO

CREATE TABLE [dbo].[WF_PermissionRequest](
	[EmployeeId] [int] NULL,
	[PermissionsDate] [datetime] NULL,
	[HRApproval] [tinyint] NULL,
	[TimePermissionCode] [int] NULL,
	[TotalMinutes] [int] NULL,
	[PermissionRequestId] [int] NOT NULL,
	[TimeFrom] [time](7) NULL,
	[TimeTo] [time](7) NULL,
	[DepartmentApproval] [tinyint] NULL,
	[HRApprovalDate] [datetime] NULL,
	[HRApprovalComment] [nvarchar](1000) NULL,
	PRIMARY KEY ([PermissionRequestId])
)
GO

CREATE TABLE [dbo].[ResultNetExtension](
	[EmployeeCode] [int] NOT NULL,
	[PYear] [int] NOT NULL,
	[Period] [int] NOT NULL,
	[Net2] [float] NULL,
	[Net3] [float] NULL,
	[Net4] [float] NULL,
	[Net5] [float] NULL,
	PRIMARY KEY ([EmployeeCode], [PYear], [Period])
)
GO

CREATE TABLE [dbo].[Employees](
	[EmployeeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Sex] [bit] NULL,
	[BirthDate] [datetime] NULL,
	[BirthDateHijri] [nvarchar](10) NULL,
	[LocationCode] [tinyint] NULL,
	[DivisionCode] [nvarchar](20) NULL,
	[DepartmentCode] [nvarchar](20) NULL,
	[SectionCode] [nvarchar](20) NULL,
	[PositionCode] [nvarchar](30) NULL,
	[LevelCode] [tinyint] NULL,
	[LokerNumber] [float] NULL,
	[IDTypeCode] [tinyint] NULL,
	[IdIssueFrom] [nvarchar](255) NULL,
	[IdIssueFromArabic] [nvarchar](255) NULL,
	[IdNumber] [nvarchar](20) NULL,
	[IDpolice_station] [nvarchar](50) NULL,
	[IdCityCode] [int] NULL,
	[IdIssueDate] [datetime] NULL,
	[IdExpireDate] [datetime] NULL,
	[ContractCode] [tinyint] NULL,
	[HiringDate] [datetime] NULL,
	[HiringDateHijri] [nvarchar](10) NULL,
	[ContractDate] [datetime] NULL,
	[ContractDateHijri] [nvarchar](10) NULL,
	[ContractExpireDate] [datetime] NULL,
	[ContractExpireDateHijri] [nvarchar](10) NULL,
	[ProbationDate] [datetime] NULL,
	[ProbationDateHijri] [nvarchar](10) NULL,
	[ExperienceDate] [datetime] NULL,
	[ExperienceDateHijri] [nvarchar](10) NULL,
	[NextWageReviewDate] [datetime] NULL,
	[InsuranceCode] [tinyint] NULL,
	[InsuranceNumber] [float] NULL,
	[ReligionCode] [tinyint] NULL,
	[NationalityCode] [tinyint] NULL,
	[TotalSalary] [float] NULL,
	[MaritalCode] [tinyint] NULL,
	[RestaurantCode] [tinyint] NULL,
	[GeneralTypeCode] [tinyint] NULL,
	[CurrencyCode] [tinyint] NULL,
	[TempValue] [float] NULL,
	[New] [bit] NULL,
	[ResignationCode] [tinyint] NULL,
	[ResignationDate] [datetime] NULL,
	[ResignationDateHijri] [nvarchar](10) NULL,
	[Hirable] [bit] NULL,
	[ResignationComment] [nvarchar](255) NULL,
	[Active] [tinyint] NULL,
	[EngFullAddress] [nvarchar](200) NULL,
	[ArabicFullAddress] [nvarchar](200) NULL,
	[OldFullAddress] [nvarchar](255) NULL,
	[Area] [nvarchar](50) NULL,
	[Police_Station] [nvarchar](50) NULL,
	[Telephone] [nvarchar](30) NULL,
	[Mobile] [nvarchar](50) NULL,
	[EMail] [nvarchar](100) NULL,
	[ResignationPostingDate] [datetime] NULL,
	[ResignationPostingDateHijri] [nvarchar](10) NULL,
	[SpecialID] [nvarchar](255) NULL,
	[EmployeeType] [tinyint] NULL,
	[HRStatusCode] [int] NULL,
	[PayStatusCode] [int] NULL,
	[KeepHimActiveForOneMonth] [bit] NULL,
	[PostingRecordDate] [datetime] NULL,
	[EmployeeGradeCode] [int] NULL,
	[Security] [tinyint] NULL,
	[OutofattendanceMachine] [bit] NULL,
	[Org4Code] [int] NULL,
	[Org5Code] [int] NULL,
	[Org6Code] [int] NULL,
	[Org7Code] [int] NULL,
	[Org8Code] [int] NULL,
	[Org9Code] [int] NULL,
	[BankCode] [tinyint] NULL,
	[BankAccountNumber] [nvarchar](100) NULL,
	[ProjectCode] [int] NULL,
	[WorkHoures] [float] NULL,
	[MDT] [datetime] NULL,
	[CityCode] [int] NULL,
	[BasicSalary] [float] NULL,
	[AttendWorkingHours] [float] NULL,
	[CostCenter] [nvarchar](10) NULL,
	[ShortName] [nvarchar](100) NULL,
	[ShortNameAr] [nvarchar](100) NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[SecurityUser](
	[SecurityUserCode] [int] IDENTITY(1,1) NOT NULL,
	[UserName] [nvarchar](50) NULL,
	[Password] [nvarchar](200) NULL,
	[IsActive] [bit] NULL,
	[EmployeeCode] [int] NULL,
	[IsAdmin] [bit] NULL,
	[Lang] [nvarchar](10) NULL,
	[MobileLang] [nvarchar](10) NULL,
	[Skin] [nvarchar](50) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[Name] [nvarchar](100) NULL,
	[SecurityGroupCode] [int] NULL,
	[IsEditable] [bit] NULL,
	[RecieveEmailNotifications] [bit] NULL,
	[RandomPasswordStatus] [tinyint] NULL
)
GO

CREATE TABLE [dbo].[SecurityGroup](
	[SecurityGroupCode] [int] NOT NULL,
	[IsDefault] [bit] NULL,
	PRIMARY KEY ([SecurityGroupCode])
)
GO

CREATE TABLE [dbo].[SecurityGroupGeneralTypes](
	[SecurityGroupCode] [int] NOT NULL,
	[GeneralTypeCode] [tinyint] NOT NULL,
	PRIMARY KEY ([SecurityGroupCode], [GeneralTypeCode])
)
GO

CREATE TABLE [dbo].[SecurityGrouplevels](
	[SecurityGroupCode] [int] NOT NULL,
	[LevelCode] [tinyint] NOT NULL,
	PRIMARY KEY ([SecurityGroupCode], [LevelCode])
)
GO

CREATE TABLE [dbo].[SecurityUserSection](
	[SecurityUserSectionCode] [int] IDENTITY(1,1) NOT NULL,
	[SecurityUserCode] [int] NULL,
	[SectionCode] [nvarchar](20) NULL,
	[FullOption] [bit] NULL,
	[Salaries] [bit] NULL
)
GO

CREATE TABLE [dbo].[SecurityUserEmployee](
	[SecurityUserEmployeeCode] [int] IDENTITY(1,1) NOT NULL,
	[SecurityUserCode] [int] NULL,
	[EmployeeCode] [int] NULL,
	[LocationCode] [tinyint] NULL,
	[FullOption] [bit] NULL
)
GO

CREATE TABLE [dbo].[SecurityUserLocation](
	[SecurityUserCode] [int] NULL,
	[LocationCode] [tinyint] NULL
)
GO

CREATE TABLE [dbo].[SecurityUserFavoriteMenu](
	[SecurityUserCode] [int] NULL
)
GO

CREATE TABLE [dbo].[WF_Track](
	[TrackId] [int] NOT NULL,
	[RequestTypeId] [int] NULL,
	[VacationCode] [tinyint] NULL,
	[GeneralRequestTypeCode] [int] NULL,
	[TimePermissionCode] [int] NULL,
	[LetterAuthenticationCode] [int] NULL,
	[IsDefault] [bit] NULL,
	PRIMARY KEY ([TrackId])
)
GO

CREATE TABLE [dbo].[WF_EmployeeTrack](
	[EmployeeId] [int] NOT NULL,
	[RequestTypeId] [int] NOT NULL,
	[TrackId] [int] NULL,
	PRIMARY KEY ([EmployeeId], [RequestTypeId])
)
GO

CREATE TABLE [dbo].[WF_OtherEmployeeTrack](
	[EmployeeId] [int] NOT NULL,
	[RequestTypeId] [int] NOT NULL,
	[TrackId] [int] NULL,
	[OtherCode] [int] NOT NULL,
	PRIMARY KEY ([EmployeeId], [RequestTypeId], [OtherCode])
)
GO

CREATE TABLE [dbo].[Salary_Details](
	[EmployeeCode] [int] NOT NULL,
	[BandCode] [int] NOT NULL,
	[Amount] [float] NULL,
	[CurrencyCode] [tinyint] NULL,
	[CurrencyAmount] [float] NULL,
	[AmountAcc] [float] NULL,
	[CurrencyAmountAcc] [float] NULL,
	[TempChangeValue] [float] NULL,
	[ArabicAmount] [nvarchar](255) NULL,
	[CalculateNumber] [int] NULL,
	[EnglishAmount] [nvarchar](255) NULL,
	[SpecialCostCenter] [nvarchar](10) NULL,
	PRIMARY KEY ([EmployeeCode], [BandCode])
)
GO

CREATE TABLE [dbo].[EmployeesExtend](
	[EmployeeExtendCode] [int] NOT NULL,
	[ManagerCode] [int] NULL,
	[ManagerCode2] [int] NULL,
	[TimeScheduleTypeCode] [int] NULL,
	[ResidenceNumber] [nvarchar](50) NULL,
	[ResidenceExpireDate] [datetime] NULL,
	[ResidenceExpireDateHijri] [nvarchar](10) NULL,
	[ResidenceJob] [nvarchar](100) NULL,
	[ExtensionNumber] [nvarchar](20) NULL,
	[EMail2] [nvarchar](100) NULL,
	[LastStartDate] [datetime] NULL,
	[LastStartDateHijri] [nvarchar](10) NULL,
	[DefaultShiftCode] [int] NULL,
	[StandardNet] [float] NULL,
	[OutOfTimePenaltiesActions] [bit] NULL,
	[HeHasNoRightToReceiveTheSalaryReceipt] [bit] NULL,
	[PassportNumber] [nvarchar](50) NULL,
	[PassportIssueDate] [datetime] NULL,
	[PassportExpireDate] [datetime] NULL,
	[SalaryPayWayCode] [int] NULL,
	PRIMARY KEY ([EmployeeExtendCode])
)
GO

CREATE TABLE [dbo].[EmployeeEducationData](
	[EmployeeCode] [int] NOT NULL,
	[UniversityCode] [int] NULL,
	[FacultyCode] [int] NULL,
	[QualificationCode] [int] NULL,
	[SpecializationCode] [int] NULL,
	[GradeCode] [int] NULL,
	[gradeYear] [int] NULL,
	[EducationDescription] [nvarchar](500) NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[CostCenters](
	[CostCenterCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([CostCenterCode])
)
GO

CREATE TABLE [dbo].[PrefixTypes](
	[PrefixTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([PrefixTypeCode])
)
GO

CREATE TABLE [dbo].[SectionGroups](
	[SectionGroupCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([SectionGroupCode])
)
GO

CREATE TABLE [dbo].[PositionGroups](
	[PositionGroupCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([PositionGroupCode])
)
GO

CREATE TABLE [dbo].[DocumentsTypes](
	[DocumentTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([DocumentTypeCode])
)
GO

CREATE TABLE [dbo].[Projects](
	[ProjectCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([ProjectCode])
)
GO

CREATE TABLE [dbo].[SubContractGroups](
	[SubContractGroupCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([SubContractGroupCode])
)
GO

CREATE TABLE [dbo].[EmployeeGrades](
	[EmployeeGradeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([EmployeeGradeCode])
)
GO

CREATE TABLE [dbo].[ShiftsTypes](
	[ShiftTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([ShiftTypeCode])
)
GO

CREATE TABLE [dbo].[HealthInsuranceTypes](
	[HealthInsuranceTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([HealthInsuranceTypeCode])
)
GO

CREATE TABLE [dbo].[RelativeTypes](
	[RelativeTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([RelativeTypeCode])
)
GO

CREATE TABLE [dbo].[Military](
	[MilitaryCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([MilitaryCode])
)
GO

CREATE TABLE [dbo].[Cities](
	[CityCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([CityCode])
)
GO

CREATE TABLE [dbo].[IDTypes](
	[IDTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([IDTypeCode])
)
GO

CREATE TABLE [dbo].[Airlines](
	[AirlineCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([AirlineCode])
)
GO

CREATE TABLE [dbo].[AirlinesCompany](
	[AirlinesCompanyCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([AirlinesCompanyCode])
)
GO

CREATE TABLE [dbo].[AirTicketCondition](
	[AirTicketConditionCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([AirTicketConditionCode])
)
GO

CREATE TABLE [dbo].[ResidenceTypes](
	[ResidenceTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([ResidenceTypeCode])
)
GO

CREATE TABLE [dbo].[CalculateTypes](
	[CalculateTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([CalculateTypeCode])
)
GO

CREATE TABLE [dbo].[Foundations](
	[FoundationCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([FoundationCode])
)
GO

CREATE TABLE [dbo].[Establishments](
	[EstablishmentCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([EstablishmentCode])
)
GO

CREATE TABLE [dbo].[RequiredDocumentsTypes](
	[RequiredDocumentTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([RequiredDocumentTypeCode])
)
GO

CREATE TABLE [dbo].[HousingTypes](
	[HousingTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([HousingTypeCode])
)
GO

CREATE TABLE [dbo].[HousingBuildings](
	[BuildingCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([BuildingCode])
)
GO

CREATE TABLE [dbo].[CoursesTypes](
	[CourseTypeCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([CourseTypeCode])
)
GO

CREATE TABLE [dbo].[Courses](
	[CourseCode] [int] NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	PRIMARY KEY ([CourseCode])
)
GO

CREATE TABLE [dbo].[Org4](
	[Org4Code] [nvarchar](20) NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[FatherCode] [nvarchar](20) NULL,
	PRIMARY KEY ([Org4Code])
)
GO

CREATE TABLE [dbo].[Org5](
	[Org5Code] [nvarchar](20) NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[FatherCode] [nvarchar](20) NULL,
	PRIMARY KEY ([Org5Code])
)
GO

CREATE TABLE [dbo].[Org6](
	[Org6Code] [nvarchar](20) NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[FatherCode] [nvarchar](20) NULL,
	PRIMARY KEY ([Org6Code])
)
GO

CREATE TABLE [dbo].[Org7](
	[Org7Code] [nvarchar](20) NOT NULL,
	[Name] [nvarchar](100) NULL,
	[Arabic_Name] [nvarchar](100) NULL,
	[FatherCode] [nvarchar](20) NULL,
	PRIMARY KEY ([Org7Code])
)
GO

CREATE TABLE [dbo].[EmployeesSubContracts](
	[EmployeeCode] [int] NOT NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[Relatives](
	[Serial] [float] NOT NULL,
	PRIMARY KEY ([Serial])
)
GO

CREATE TABLE [dbo].[Closing](
	[PYear] [int] NOT NULL,
	[Period] [tinyint] NOT NULL,
	PRIMARY KEY ([PYear], [Period])
)
GO

CREATE TABLE [dbo].[SocialInsurance](
	[EmployeeCode] [int] NOT NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[Budget](
	[Serial] [float] NOT NULL,
	PRIMARY KEY ([Serial])
)
GO

CREATE TABLE [dbo].[CurrenciesRates](
	[CurrencyCode] [int] NOT NULL,
	[RateDate] [datetime] NOT NULL,
	PRIMARY KEY ([CurrencyCode], [RateDate])
)
GO

CREATE TABLE [dbo].[EmployeeData](
	[EmployeeCode] [int] NOT NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[EmployeeLaborOffice](
	[EmployeeCode] [int] NOT NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[WorkCube](
	[Serial] [float] NOT NULL,
	PRIMARY KEY ([Serial])
)
GO

CREATE TABLE [dbo].[SectionsClose](
	[SectionCode] [int] NOT NULL,
	[PYear] [int] NOT NULL,
	[Period] [tinyint] NOT NULL,
	PRIMARY KEY ([SectionCode], [PYear], [Period])
)
GO

CREATE TABLE [dbo].[RequiredDocuments](
	[Serial] [float] NOT NULL,
	PRIMARY KEY ([Serial])
)
GO

CREATE TABLE [dbo].[Offset12](
	[EmployeeCode] [int] NOT NULL,
	[PYear] [int] NOT NULL,
	PRIMARY KEY ([EmployeeCode], [PYear])
)
GO

CREATE TABLE [dbo].[Installment](
	[Serial] [float] NOT NULL,
	PRIMARY KEY ([Serial])
)
GO

CREATE TABLE [dbo].[InstallmentDetails](
	[Serial] [float] NOT NULL,
	[InstallmentNumber] [int] NOT NULL,
	PRIMARY KEY ([Serial], [InstallmentNumber])
)
GO

CREATE TABLE [dbo].[HousingTransaction](
	[Serial] [float] NOT NULL,
	PRIMARY KEY ([Serial])
)
GO

CREATE TABLE [dbo].[HealthCard](
	[EmployeeCode] [int] NOT NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[EmployeeCriminalInvestigation](
	[EmployeeCode] [int] NOT NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[MarineCertificate](
	[EmployeeCode] [int] NOT NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[RescueCertificate](
	[EmployeeCode] [int] NOT NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[SkillTestCertificate](
	[EmployeeCode] [int] NOT NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[WorkPermissions](
	[EmployeeCode] [int] NOT NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[EmployeeDrivingLicence](
	[EmployeeCode] [int] NOT NULL,
	PRIMARY KEY ([EmployeeCode])
)
GO

CREATE TABLE [dbo].[CoursesPlanning](
	[Serial] [float] NOT NULL,
	PRIMARY KEY ([Serial])
)
GO

CREATE TABLE [dbo].[WF_VacationRequest](
	[VacationRequestId] [float] NOT NULL,
	[EmployeeId] [int] NULL,
	[VacationTypeId] [tinyint] NULL,
	[FromDate] [datetime] NULL,
	[ToDate] [datetime] NULL,
	[MainType] [tinyint] NULL,
	[UnitNumber] [float] NULL,
	[DepartmentApproval] [tinyint] NULL,
	[HRApproval] [tinyint] NULL,
	[HRApprovalDate] [datetime] NULL,
	[HRApprovalComment] [nvarchar](1000) NULL,
	[HRApprovalDateHijri] [nvarchar](10) NULL,
	PRIMARY KEY ([VacationRequestId])
)
GO
