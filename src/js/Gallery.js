/* The LanraVex Gallery carousel: one slide at a time, previous/next arrows, the pager, the auto
   slide, swipe, and turn_page(moduleId, index) for the open-image script. */
(function ($) {
    var carousels = {};

    function isOn(value) {
        return value === '1' || value === 'true' || value === true;
    }

    function Carousel($root, o) {
        var self = this;
        var $stage = $root.find('.lvg-stage');
        var $slides = $root.find('.lvg-slide');
        var $pager = o.pager === 'empty' ? $() : $('#' + o.pager);
        var current = isOn(o.autoStartRandom) ? Math.floor(Math.random() * $slides.length) : 0;
        var speed = o.animSpeed;

        self.show = function (index) {
            index = (index + $slides.length) % $slides.length;
            if (index === current) {
                return;
            }
            var $old = $slides.eq(current), $new = $slides.eq(index);
            var direction = index > current ? 1 : -1;
            if (o.transition === 'fade') {
                $old.stop(true, true).fadeOut(speed);
                $new.stop(true, true).fadeIn(speed);
            } else {
                var width = $stage.width();
                $old.stop(true, true).animate({ left: -direction * width }, speed, function () { $old.hide(); });
                $new.stop(true, true).css({ left: direction * width }).show().animate({ left: 0 }, speed);
            }
            current = index;
            mark();
        };

        function mark() {
            $slides.removeClass('lvg-current').eq(current).addClass('lvg-current');
            $pager.children().removeClass('lvg-active').eq(current).addClass('lvg-active');
        }

        function next() {
            self.show(isOn(o.autoSlideRandom) ? Math.floor(Math.random() * $slides.length) : current + 1);
        }

        $slides.hide().eq(current).show();
        $slides.each(function (i) {
            $('<a href="#"></a>').append($('<img alt="" />').attr('src', $(this).data('thumb')))
                .on('click', function (e) { e.preventDefault(); self.show(i); }).appendTo($pager);
        });
        mark();

        var $prev = $root.find('.lvg-prev'), $next = $root.find('.lvg-next');
        $prev.add($next).css({ top: o.middle + 'px', width: o.arrowWidth, height: o.arrowHeight, backgroundImage: 'url(' + o.spriteUrl + ')' });
        $prev.hover(function () { $prev.css('background-position', o.prevHover + ' 0'); }, function () { $prev.css('background-position', '0 0'); });
        $next.css('background-position', o.nextPosition + ' 0')
            .hover(function () { $next.css('background-position', o.nextHover + ' 0'); }, function () { $next.css('background-position', o.nextPosition + ' 0'); });
        $prev.on('click', function (e) { e.preventDefault(); self.show(current - 1); });
        $next.on('click', function (e) { e.preventDefault(); self.show(current + 1); });
        $prev.add($next).toggle(o.showNavigation);
        $root.toggleClass('lvg-autohide-arrows', isOn(o.autoHideArrows));
        $root.find('.lvg-menu').toggleClass('lvg-menu-arrows', isOn(o.showArrows));
        $root.find('.lvg-showall').on('click', function (e) { e.preventDefault(); $slides.find('.lvg-link').first().trigger('click'); });
        $root.find('.lvg-openmedia').on('click', function (e) { e.preventDefault(); $slides.eq(current).find('.lvg-link').trigger('click'); });

        if ($.fn.swipe) {
            $stage.swipe({
                swipeLeft: function () { self.show(current + 1); },
                swipeRight: function () { self.show(current - 1); }
            });
        }
        if (isOn(o.autoSlide) && $slides.length > 1) {
            setInterval(next, parseInt(o.autoSlidePause, 10) || 5000);
        }
    }

    $.fn.lanravexCarousel = function (options) {
        return this.each(function () {
            carousels[options.moduleId] = new Carousel($(this), options);
        });
    };

    /* Turns the module's carousel to the zero-based slide index. */
    window.turn_page = function (moduleId, index) {
        if (carousels[moduleId]) {
            carousels[moduleId].show(index);
        }
    };
})(jQuery);
