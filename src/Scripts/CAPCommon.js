// Script functions shared by the master page and the pages.

// The header menu's "Menu" switch: shows or hides the menu's entries.
function Menuswitcher() {
    $('#css3menu1 > li.topmenu').toggle();
}
