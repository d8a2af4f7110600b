-- The schema that the program needs on its SQL Server: the sign-in database that Program's
-- ServerDbase names, with its user table, and in master the registry of company databases.
CREATE DATABASE [VCloudServer]
GO
USE [VCloudServer]
GO
CREATE TABLE [dbo].[EmsNet_Dbase_User](
	[UserName] [nvarchar](85) NOT NULL,
	[DefaultPassword] [nvarchar](300) NOT NULL,
	[BlockUser] [bit] NOT NULL
)
GO
USE [master]
GO
CREATE TABLE [dbo].[EmsNet_Registry_LoginInfo](
	[CompanyName] [nvarchar](85) NOT NULL,
	[DbaseName] [nvarchar](85) NOT NULL,
	[ServerName] [nvarchar](85) NOT NULL
)
GO
