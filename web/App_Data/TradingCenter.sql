CREATE TABLE Users (
	pId UNIQUEIDENTIFIER PRIMARY KEY, Username TEXT NOT NULL, ApplicationName TEXT NOT NULL, Email TEXT, Comment TEXT,
	Password TEXT NOT NULL, PasswordQuestion TEXT, PasswordAnswer TEXT, IsApproved BOOLEAN, IsLockedOut BOOLEAN,
	CreationDate DATETIME, LastActivityDate DATETIME, LastLoginDate DATETIME, LastPasswordChangedDate DATETIME, LastLockedOutDate DATETIME,
	FailedPasswordAttemptCount INTEGER, FailedPasswordAttemptWindowStart DATETIME,
	FailedPasswordAnswerAttemptCount INTEGER, FailedPasswordAnswerAttemptWindowStart DATETIME,
	UNIQUE (Username, ApplicationName));
CREATE TABLE Roles (Rolename TEXT NOT NULL, ApplicationName TEXT NOT NULL, PRIMARY KEY (Rolename, ApplicationName));
CREATE TABLE UsersInRoles (Username TEXT NOT NULL, Rolename TEXT NOT NULL, ApplicationName TEXT NOT NULL, PRIMARY KEY (Username, Rolename, ApplicationName));
INSERT INTO Roles VALUES ('Administrator', '/'), ('Authenticated', '/'), ('TradingCenterModerator', '/'), ('TradingCenterAdministrator', '/');
