// Helpers of the data-entry pages: a grid of records (#divGrid, a row's first cell the record's id), and a form
// (the page's sub-render div, #divForm) whose controls are saved in order; #hdnDataStatus holds the record shown.

function _getSubRenderDiv() { return document.getElementById('divForm'); }

function _getControls(div) { return $(div).find('input[type=text], select').get(); }

function _getElementsValue(controls) { return $.map(controls, function (control) { return [control.value]; }); }

function _getDataStatusHdnValue() { return parseInt($('#hdnDataStatus').val()) || 0; }

function _getStatusAndMessage() { return { status: _getDataStatusHdnValue() > 0 ? 'U' : 'I', message: '' }; }

// Checks that every control of the form is filled; the status to save with: I new, U change (null when not filled)
function _showErrorMessage() {
    var empty = $.grep(_getControls(_getSubRenderDiv()), function (control) { return control.value == '' || control.value == '-1'; });
    if (empty.length > 0) {
        alert('Fill all the fields');
        return null;
    }
    return _getStatusAndMessage().status;
}

function _fillRightsAndMessage(ret) {
    if (ret.error)
        alert(ret.error);
    else if ($.isArray(ret.value) && ret.value.length > 1)
        alert(ret.value[1]);
}

function _setDate(date) { $('#txtDate').val(date); }

function _trimNumber(value) { return value.replace(/[^0-9.]/g, ''); }

function _getInternalColumnValue(record, index) {
    var id = $(record).children().eq(index).text();
    $('#hdnDataStatus').val(id);
    return id;
}

// Shows the grid a page's method (Class.Method) returns for the filter value
function _fillGridData(method, filterName, filterValue, selectedId) {
    var proxy = method.split('.');
    var ret = window[proxy[0]][proxy[1]](filterValue);
    $('#divGrid').html(ret.error ? ret.error : ret.value);
    $('#hdnDataStatus').val(selectedId || 0);
}
