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

// Pop-up calendar for a date box: the browser's date picker, written back as dd/mm/yyyy.
var Pop = {
    PopCalendar: function (box) {
        var picker = document.createElement('input');
        picker.type = 'date';
        picker.style.position = 'absolute';
        picker.style.opacity = 0;
        var parts = (box.value || '').split('/');
        if (parts.length == 3)
            picker.value = parts[2] + '-' + parts[1] + '-' + parts[0];
        box.parentNode.insertBefore(picker, box.nextSibling);
        picker.onchange = function () {
            var d = picker.value.split('-');
            if (d.length == 3)
                box.value = d[2] + '/' + d[1] + '/' + d[0];
            picker.parentNode.removeChild(picker);
        };
        picker.onblur = function () { if (picker.parentNode) picker.parentNode.removeChild(picker); };
        picker.focus();
        if (picker.showPicker)
            picker.showPicker();
    }
};

// Checks that the box holds a date as dd/mm/yyyy; tells the user and returns false when not.
function DateCheck(id, caption, isMandatory) {
    var value = document.getElementById(id).value;
    if (value == '')
    {
        if (isMandatory)
            alert('Enter the ' + caption);
        return !isMandatory;
    }
    var parts = value.split('/');
    var date = parts.length == 3 ? new Date(parts[2], parts[1] - 1, parts[0]) : null;
    if (date == null || date.getDate() != parts[0] || date.getMonth() != parts[1] - 1 || date.getFullYear() != parts[2]) {
        alert(caption + ' must be a date as dd/mm/yyyy');
        return false;
    }
    return true;
}

// Fills a list with the options an Ajax method returned (option elements as HTML).
function DropDownFill(list, options) {
    $(list).html(options || '');
}

// An asynchronous Ajax call: the proxy method, its parameters by name (in order) and the function given the result.
function AjaxCallArgument() {
    this.method = null;
    this.parameters = {};
    this.callbackFunction = null;
}

function InvokeAjax(arg) {
    var args = $.map(arg.parameters, function (value) { return [value]; });
    args.push(function (ret) {
        if (typeof arg.callbackFunction == 'function')
            arg.callbackFunction(ret);
    });
    arg.method.apply(null, args);
}

// A table's header check box in a column ticks or clears the rows' check boxes in it
function OnClickHeaderCheckBox(tableId, column, header) {
    $('#' + tableId + ' tr').slice(1).each(function () {
        $(this).children().eq(column).find('input:checkbox').prop('checked', header.checked);
    });
}

// The header check box is ticked when every row's check box in the column is
function OnClickRowCheckBox(tableId, column) {
    var boxes = $('#' + tableId + ' tr').slice(1).map(function () { return $(this).children().eq(column).find('input:checkbox').get(0); });
    $('#' + tableId + ' tr').eq(0).children().eq(column).find('input:checkbox').prop('checked', boxes.length > 0 && boxes.filter(':not(:checked)').length == 0);
}
