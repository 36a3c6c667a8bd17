/* The slides' tooltips (ShowToolTips 1): qTip on every element of the carousel with a title. */
(function ($) {
    $.fn.lanravexTooltips = function (o) {
        if (o.enabled !== '1' || !$.fn.qtip) {
            return this;
        }
        this.find('[title]').qtip({
            position: { my: o.position, at: o.target },
            style: { classes: o.theme.replace(/\.css$/, '') },
            show: { effect: o.show },
            hide: { effect: o.hide },
            events: {
                render: function (event, api) {
                    api.elements.tooltip.css({ border: o.border, borderRadius: o.radius });
                }
            }
        });
        return this;
    };
})(jQuery);
