-- Sample data for the SQL Server stand-in, run after src/Schema.sql: users who sign in (admin,
-- password admin; blocked, who is blocked) and one registered company database, Acme2223, with the
-- kinds of objects that Clone and New FY copy.
USE [VCloudServer]
GO
INSERT INTO [dbo].[EmsNet_Dbase_User] ([UserName], [DefaultPassword], [BlockUser]) VALUES (N'admin', N'admin', 0), (N'blocked', N'blocked', 1)
GO
CREATE DATABASE [Acme2223] ON PRIMARY (NAME = N'Acme2223', FILENAME = N'C:\Sql_Data\Acme2223.mdf') LOG ON (NAME = N'Acme2223_log', FILENAME = N'C:\Sql_Data\Acme2223_log.ldf')
GO
USE [master]
GO
INSERT INTO [dbo].[EmsNet_Registry_LoginInfo] VALUES (N'Acme', N'Acme2223', N'127.0.0.1')
GO
USE [Acme2223]
GO
CREATE TYPE [dbo].[RS] FROM [numeric](15, 2) NOT NULL
GO
CREATE FUNCTION [dbo].[fn_NetAmount] (@Amount [dbo].[RS]) RETURNS [dbo].[RS] AS BEGIN RETURN @Amount * 0.9 END
GO
CREATE TABLE [dbo].[Erp_Dbase_Ledger](
	[LedgerID] [int] IDENTITY(1,1) NOT NULL,
	[LedgerName] [nvarchar](50) NOT NULL,
	[Balance] [dbo].[RS] NOT NULL,
	[Remarks] [nvarchar](max) NULL
) ON [PRIMARY]
GO
INSERT INTO [dbo].[Erp_Dbase_Ledger] ([LedgerName], [Balance], [Remarks]) VALUES (N'Cash', 1500.50, NULL), (N'Bank', 25000, N'Main account'), (N'Sales', 0, NULL);
DELETE FROM [dbo].[Erp_Dbase_Ledger] WHERE [LedgerName] = N'Bank';
INSERT INTO [dbo].[Erp_Dbase_Ledger] ([LedgerName], [Balance]) VALUES (N'Purchase', 310.25)
GO
CREATE TABLE [dbo].[Erp_Config_Voucher](
	[VoucherType] [nvarchar](20) NOT NULL,
	[Prefix] [nvarchar](10) NULL
)
GO
INSERT INTO [dbo].[Erp_Config_Voucher] VALUES (N'Receipt', N'RC'), (N'Payment', N'PY')
GO
CREATE TABLE [dbo].[Sys_Company_Info](
	[Company_Name] [nvarchar](85) NOT NULL,
	[Start_Fy] [nvarchar](10) NULL,
	[End_Fy] [nvarchar](10) NULL,
	[Current_Fy_Dbase] [nvarchar](85) NULL,
	[Prev_Fy_Dbase] [nvarchar](85) NULL,
	[Next_Fy_Dbase] [nvarchar](85) NULL
)
GO
INSERT INTO [dbo].[Sys_Company_Info] VALUES (N'Acme', N'04.01.2022', N'03.31.2023', N'Acme2223', N'', N'')
GO
CREATE TABLE [dbo].[EmsNet_Dbase_Setup](
	[DbaseName] [nvarchar](85) NOT NULL,
	[FinancialYearStartDate] [nvarchar](10) NULL,
	[AccountBooksDate] [nvarchar](10) NULL,
	[InventoryBookDate] [nvarchar](10) NULL,
	[YearID] [int] NOT NULL
)
GO
INSERT INTO [dbo].[EmsNet_Dbase_Setup] VALUES (N'Acme2223', N'04.01.2022', N'04.01.2022', N'04.01.2022', 22)
GO
CREATE TRIGGER [dbo].[trg_Erp_Dbase_Ledger_Insert] ON [dbo].[Erp_Dbase_Ledger] AFTER INSERT AS
BEGIN
	SET NOCOUNT ON
END
GO
-- The summary view is older than the list view that it reads since its ALTER, so a copy that
-- takes views by creation date meets it before the list exists.
CREATE VIEW [dbo].[View_Ledger_Summary] AS SELECT 0 AS LedgerCount
GO
CREATE VIEW [dbo].[View_Ledger_List] AS SELECT [LedgerID], [LedgerName] FROM [dbo].[Erp_Dbase_Ledger]
GO
ALTER VIEW [dbo].[View_Ledger_Summary] AS SELECT COUNT(*) AS LedgerCount FROM [dbo].[View_Ledger_List]
GO
CREATE PROCEDURE [dbo].[LoginUserSecurity]
		@UserName NVarchar(85),
		@Password Nvarchar(300),
		@CompName Nvarchar(85),
       @Auth Nvarchar(85)='0',
       @GatewayVersion int=0
AS
BEGIN
	Select '1' As Command, '' As Msg
END
GO
CREATE PROCEDURE [dbo].[Erp_Proc_Ledger_List] AS
	SELECT [LedgerID], [LedgerName], [Balance] FROM [dbo].[Erp_Dbase_Ledger]
GO
