-- The example gallery (gallery 1 of portal 0): three images, a YouTube and a Vimeo item, with
-- German texts for the gallery and the first image.
DELETE FROM MediaLocalization WHERE PictureID IN (SELECT PictureID FROM Media WHERE GalleryID = 1);
DELETE FROM Media WHERE GalleryID = 1;
DELETE FROM GalleryLocalization WHERE GalleryID = 1;
DELETE FROM Galleries WHERE GalleryID = 1;

INSERT INTO Galleries (GalleryID, PortalID, Title, Description) VALUES
(1, 0, 'Alpine Journey', 'Lakes and peaks of a summer in the Alps.');
INSERT INTO GalleryLocalization (GalleryID, Locale, Title, Description) VALUES
(1, 'de-DE', 'Alpenreise', 'Seen und Gipfel eines Sommers in den Alpen.');

INSERT INTO Media (PictureID, GalleryID, Title, Description, FileName, FileExtension, MediaType, EmbedCode, MediaUrl, HiresImage, SortOrder) VALUES
(1, 1, 'Lake at dawn', 'Still water before sunrise.', 'lake.jpg', 'jpg', 'image', '', '', '/Portals/0/lanravexgallery/1/hires/lake-hires.jpg', 1),
(2, 1, 'Mountain pass', 'The road over the pass.[BR]Taken in July.', 'pass.jpg', 'jpg', 'image', '', '', '', 2),
(3, 1, 'Glacier', 'Ice in the afternoon light.', 'glacier.jpg', 'jpg', 'image', '', '', '', 3),
(4, 1, 'On the ridge', 'A short film from the ridge.', 'youtube.jpg', 'jpg', 'youtu',
 '<iframe width="560" height="315" src="https://www.youtube-nocookie.com/embed/aqz-KE-bpKQ" frameborder="0" allowfullscreen></iframe>',
 'https://www.youtube-nocookie.com/embed/aqz-KE-bpKQ', '', 4),
(5, 1, 'In the valley', 'A film from the valley.', 'vimeo.jpg', 'jpg', 'vimeo',
 '<iframe src="https://player.vimeo.com/video/76979871?portrait=1&title=0" width="640" height="360" frameborder="0" allow="autoplay; fullscreen" allowfullscreen></iframe>',
 'https://vimeo.com/76979871', '', 5);
INSERT INTO MediaLocalization (PictureID, Locale, Title, Description) VALUES
(1, 'de-DE', 'See im Morgengrauen', 'Stilles Wasser vor Sonnenaufgang.');
