-- Test gallery 900: three images, one of them linking to a media URL, a local video, German
-- texts for the gallery and one image, and a blog entry of module 17 that shows the gallery.
DELETE FROM MediaLocalization WHERE PictureID BETWEEN 901 AND 904;
DELETE FROM Media WHERE GalleryID = 900;
DELETE FROM GalleryLocalization WHERE GalleryID = 900;
DELETE FROM Galleries WHERE GalleryID = 900;
DELETE FROM BlogEntryGalleries WHERE ModuleID = 17;
INSERT INTO Galleries (GalleryID, PortalID, Title, Description) VALUES (900, 0, 'Test gallery', 'Trees');
INSERT INTO GalleryLocalization (GalleryID, Locale, Title, Description) VALUES (900, 'de-DE', 'Testgalerie', 'Baeume');
INSERT INTO Media (PictureID, GalleryID, Title, Description, FileName, FileExtension, MediaType, EmbedCode, MediaUrl, HiresImage, SortOrder) VALUES
(901, 900, 'Cedar', 'A cedar', 'cedar.jpg', 'jpg', 'image', '', 'https://example.org/cedar', '', 3),
(902, 900, 'Birch', 'A birch', 'birch.jpg', 'jpg', 'image', '', '', '', 1),
(903, 900, 'Aspen', 'An aspen', 'aspen.jpg', 'jpg', 'image', '', '', '', 2),
(904, 900, 'Clip', 'A clip', 'clip.jpg', 'mp4', 'video', '', '/Portals/0/clip.mp4', '', 4);
INSERT INTO MediaLocalization (PictureID, Locale, Title, Description) VALUES (903, 'de-DE', 'Espe', 'Eine Espe');
INSERT INTO BlogEntryGalleries (PortalID, ModuleID, EntryID, GalleryID) VALUES (0, 17, 'e42', 900);
