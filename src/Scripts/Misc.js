// Small helpers the pages share

function _hide(id) { $('#' + id).css('display', 'none'); }

function _show(id) { $('#' + id).css('display', 'block'); }

// a date typed as dd/MM/yyyy, as yyyy-MM-dd
function _arrangeDate(date) {
    var parts = date.split('/');
    return parts.length == 3 ? parts[2] + '-' + parts[1] + '-' + parts[0] : date;
}

// pages without validators pass their client validation
if (typeof Page_ClientValidate != 'function')
    window.Page_ClientValidate = function () { return true; };

function _showDiv(id) { _show(id); }

// a container shows Loading... until its data comes
function _showDivLoading(id) { $('#' + id).html("<span class='style24'>Loading...</span>"); }

function _hideDivLoading(id) { $('#' + id).html(''); }

// The query values a page was opened with are kept in cookies, so that it shows the same when opened again without them
function storing_critData_to_dictionary_array(key, value) { $.cookie(key, value, { path: '/' }); }

function _valueExist(key, values) { return values.hasOwnProperty(key) && values[key] !== undefined; }

function _isValidCookie(key) { return $.cookie(key) !== undefined && $.cookie(key) !== null; }

function getCookie(key) { return $.cookie(key); }
