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
CREATE TABLE ProfileData (Username TEXT NOT NULL, ApplicationName TEXT NOT NULL, Name TEXT NOT NULL, Value TEXT, PRIMARY KEY (Username, ApplicationName, Name));
CREATE TABLE Members (
	MemberId INTEGER PRIMARY KEY AUTOINCREMENT, AspNetUsername TEXT NOT NULL, ApplicationName TEXT NOT NULL, MemberSinceUtc DATETIME NOT NULL,
	FavouriteSearchLocationId INTEGER NOT NULL DEFAULT 0, FeedBackPossitive INTEGER NOT NULL DEFAULT 0, FeedBackNeutral INTEGER NOT NULL DEFAULT 0,
	FeedBackNegative INTEGER NOT NULL DEFAULT 0, BuyerEmail TEXT NOT NULL DEFAULT '', AutoSendBuyerEmail BOOLEAN NOT NULL DEFAULT 0,
	AccountBalance DECIMAL NOT NULL DEFAULT 0, CreatedListingsCurrent INTEGER NOT NULL DEFAULT 0, CreatedListingsTotal INTEGER NOT NULL DEFAULT 0,
	WatchedListingsCurrent INTEGER NOT NULL DEFAULT 0, WatchedListingsTotal INTEGER NOT NULL DEFAULT 0,
	CreatedListingsSuccessCurrent INTEGER NOT NULL DEFAULT 0, CreatedListingsSuccessTotal INTEGER NOT NULL DEFAULT 0,
	CreatedListingsFailedCurrent INTEGER NOT NULL DEFAULT 0, CreatedListingsFailedTotal INTEGER NOT NULL DEFAULT 0,
	WatchedListingsSuccessCurrent INTEGER NOT NULL DEFAULT 0, WatchedListingsSuccessTotal INTEGER NOT NULL DEFAULT 0,
	WatchedListingsFailedCurrent INTEGER NOT NULL DEFAULT 0, WatchedListingsFailedTotal INTEGER NOT NULL DEFAULT 0);
