/* What the carousel's links need for the lightbox: the size of the clicked item's lightbox, the
   fullscreen link with its theme, and the download link of the image shown in the lightbox. */
(function ($) {
    $.fn.lanravexLightbox = function (o) {
        return this.each(function () {
            var $root = $(this);

            $root.on('click', '.lvg-link[rel]', function () {
                var size = /width:(\d+),height:(\d+)/.exec($(this).closest('.lvg-slide').data('lbox'));
                if (size && window.lightbox) {
                    window.lightbox.option({ maxWidth: +size[1], maxHeight: +size[2] });
                }
                $('#lightbox, #lightboxOverlay').addClass(o.fullscreenTheme);
            });

            $('.lvg-fullscreen-link[data-module="' + this.id + '"]').on('click', function (e) {
                e.preventDefault();
                var $link = $root.find('.lvg-slide.lvg-current .lvg-link[rel]');
                ($link.length ? $link : $root.find('.lvg-link[rel]').first()).trigger('click');
            });

            var image = $('#lightbox .lb-image')[0];
            if (o.downloadPage !== '0' && image && window.MutationObserver) {
                var $download = $('<a class="lvg-lb-download"></a>').text(o.downloadText).hide().appendTo('#lightbox .lb-details');
                new MutationObserver(function () {
                    var $link = $root.find('.lvg-link').filter(function () { return $(this).attr('href') === $(image).attr('src'); });
                    var url = $link.data('download');
                    $download.attr('href', url || '#').toggle(!!url);
                }).observe(image, { attributes: true, attributeFilter: ['src'] });
            }
        });
    };
})(jQuery);
