// Script functions shared by the master page and the pages.

// The header menu's "Menu" switch: shows or hides the menu's entries.
function Menuswitcher() {
    $('#css3menu1 > li.topmenu').toggle();
}

// Fits the frame the page is shown in (when it is in one) to the page's height.
function ResizeIFrame() {
    if (window.frameElement)
        window.frameElement.style.height = document.body.scrollHeight + 'px';
}
