-- The LanraVex Gallery tables that DataAcess reads (MariaDB).
CREATE TABLE IF NOT EXISTS Galleries (
    GalleryID INT AUTO_INCREMENT PRIMARY KEY,
    PortalID INT NOT NULL,
    Title VARCHAR(255) NOT NULL,
    Description TEXT
);

CREATE TABLE IF NOT EXISTS GalleryLocalization (
    GalleryID INT NOT NULL,
    Locale VARCHAR(10) NOT NULL,
    Title VARCHAR(255),
    Description TEXT,
    PRIMARY KEY (GalleryID, Locale)
);

CREATE TABLE IF NOT EXISTS Media (
    PictureID INT AUTO_INCREMENT PRIMARY KEY,
    GalleryID INT NOT NULL,
    Title VARCHAR(255),
    Description TEXT,
    FileName VARCHAR(255),
    FileExtension VARCHAR(10),
    MediaType VARCHAR(20),
    EmbedCode TEXT,
    MediaUrl VARCHAR(500),
    HiresImage VARCHAR(255),
    SortOrder INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS MediaLocalization (
    PictureID INT NOT NULL,
    Locale VARCHAR(10) NOT NULL,
    Title VARCHAR(255),
    Description TEXT,
    PRIMARY KEY (PictureID, Locale)
);

CREATE TABLE IF NOT EXISTS BlogEntryGalleries (
    LinkID INT AUTO_INCREMENT PRIMARY KEY,
    PortalID INT NOT NULL,
    ModuleID INT NOT NULL,
    EntryID VARCHAR(100) NOT NULL,
    GalleryID INT NOT NULL
);
