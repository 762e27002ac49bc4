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
