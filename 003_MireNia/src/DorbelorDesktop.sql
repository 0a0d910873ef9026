-- Schema of %AppData%\Dorbelor\DorbelorDesktop.sdf (SQL Server Compact 3.5), as the LINQ to SQL
-- classes in Desktop.cs and Login.cs map it. Run it, one statement per batch, on a new empty .sdf.
CREATE TABLE UploadDestinations (
    DestinationID nvarchar(512) NOT NULL CONSTRAINT PK_UploadDestinations PRIMARY KEY
)
GO
CREATE TABLE Videos (
    VideoID int NOT NULL IDENTITY (1,1) CONSTRAINT PK_Videos PRIMARY KEY,
    VideoPath nvarchar(512) NOT NULL,
    ThumbPath nvarchar(512) NOT NULL,
    VideoDate datetime NULL,
    Uploaded bit NOT NULL,
    Duration float NULL,
    Title nvarchar(512) NULL
)
GO
CREATE TABLE Tags (
    TagID nvarchar(512) NOT NULL CONSTRAINT PK_Tags PRIMARY KEY
)
GO
CREATE TABLE TagsAndVideos (
    [key] int NOT NULL IDENTITY (1,1) CONSTRAINT PK_TagsAndVideos PRIMARY KEY,
    VideoID int NULL CONSTRAINT FK_Videos_TagsAndVideos REFERENCES Videos (VideoID) ON DELETE CASCADE,
    TagID nvarchar(512) NULL CONSTRAINT FK_Tags_TagsAndVideos REFERENCES Tags (TagID)
)
GO
CREATE TABLE UploadDestinationAndVideo (
    [key] int NOT NULL IDENTITY (1,1) CONSTRAINT PK_UploadDestinationAndVideo PRIMARY KEY,
    VideoID int NULL CONSTRAINT FK_Videos_UploadDestinationAndVideo REFERENCES Videos (VideoID) ON DELETE CASCADE,
    Destination nvarchar(512) NULL CONSTRAINT FK_UploadDestinations_UploadDestinationAndVideo REFERENCES UploadDestinations (DestinationID)
)
GO
CREATE TABLE [Login] (
    ID int NOT NULL IDENTITY (1,1) CONSTRAINT PK_Login PRIMARY KEY,
    Username nvarchar(200) NULL,
    [Password] nvarchar(200) NULL
)
GO
CREATE TABLE LoginUploadDestinations (
    ID int NOT NULL IDENTITY (1,1) CONSTRAINT PK_LoginUploadDestinations PRIMARY KEY,
    UploadDestination nvarchar(512) NULL CONSTRAINT FK_UploadDestinations_LoginUploadDestinations REFERENCES UploadDestinations (DestinationID),
    LoginID int NULL CONSTRAINT FK_Login_LoginUploadDestinations REFERENCES [Login] (ID)
)
GO
INSERT INTO UploadDestinations (DestinationID) VALUES ('YouTube')
GO
INSERT INTO UploadDestinations (DestinationID) VALUES ('Facebook')
GO
