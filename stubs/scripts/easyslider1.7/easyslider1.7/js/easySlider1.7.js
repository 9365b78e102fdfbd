/* Stand-in for the easySlider 1.7 jQuery plugin: shows one <li> of the element's list at a time,
   with Previous and Next links under it. */
(function ($) {
    $.fn.easySlider = function () {
        return this.each(function () {
            var box = $(this), items = box.find('ul:first > li'), current = 0;
            if (box.data('easySlider') || items.length === 0) return;
            box.data('easySlider', true);
            function show(i) {
                current = (i + items.length) % items.length;
                items.hide().eq(current).show();
            }
            var nav = $('<div class="easySliderNav"><a href="javascript:void(0);" class="prevBtn">Previous</a> <a href="javascript:void(0);" class="nextBtn">Next</a></div>');
            nav.find('.prevBtn').click(function () { show(current - 1); });
            nav.find('.nextBtn').click(function () { show(current + 1); });
            box.append(nav);
            show(0);
        });
    };
})(jQuery);
