// The resources search of downloadresources.aspx: a keyword and a type, and each file downloaded through DownloadFile

function OnLoad() {
    $('#divresources').on('click', 'a', function (e) {
        e.preventDefault();
        _downloadFile($(this).attr('href').split('/').pop());
    });
}

function _getResourcesClick() {
    $('#divresources').html(Academics_downloadresources.getResources($('[id$=txtKeyword]').val(), parseInt($('[id$=ddlResType]').val())).value);
}

// DownloadFile answers with the file's bytes, saved under the file's name
function _downloadFile(fileName) {
    var xhr = new XMLHttpRequest();
    xhr.open('POST', '../ajax/Academics_downloadresources.ashx?page=' + encodeURIComponent('~/Academics/downloadresources.aspx') + '&_method=DownloadFile');
    xhr.responseType = 'blob';
    xhr.onload = function () {
        var link = document.createElement('a');
        link.href = URL.createObjectURL(xhr.response);
        link.download = decodeURIComponent(fileName);
        link.click();
    };
    xhr.send(JSON.stringify({ fname: decodeURIComponent(fileName), forceDownload: true }));
}
