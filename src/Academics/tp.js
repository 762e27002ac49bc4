// Script of tpnew.aspx: a subject's sessions, their lesson plans and the dates they were conducted on.
// The subject list's value is subjectid~sectionid~courseid~semesterid.

function _subject() {
    var list = $('select[id$=ddlSubject]'), parts = list.val().split('~');
    return { id: parseInt(parts[0]), section: parseInt(parts[1] || 0), name: list.find('option:selected').text() };
}

function _onBodyLoad() {
    $('#divLesson').html('');
}

function _fillSessions() {
    var subject = _subject();
    if (!subject.id) {
        $('#divLesson').html('');
        return;
    }
    $('#divLesson').html(Academics_tpnew.ShowSubjectSessions(subject.id, subject.section, subject.name).value);
    $('#divLesson .datePicker').attr('placeholder', 'dd/mm/yyyy').click(function () { Pop.PopCalendar(this); });
}

function _onViewClick(subjectId, sessionId, subjectName) {
    $('#divPlan').remove();
    $('#divLesson').prepend("<div id='divPlan'>" + Academics_tpnew.LessonPlanReport(subjectId, sessionId, subjectName).value + "</div>");
}

// a session's plan is written in the lesson plan page
function _onLPClick(subjectId, sessionId) {
    window.open('lpreport.aspx?rtype=F', 'lessonplan');
}

function _onUpdateClick(button, serialNo, sessionId) {
    var subject = _subject(), conductedOn = $(button).closest('tr').find('.datePicker').val();
    if (conductedOn == '') {
        alert('Enter the date the session was conducted on');
        return;
    }
    var ret = Academics_tpnew.SaveConductedOn(serialNo, subject.id, sessionId, subject.section, conductedOn);
    alert(ret.error ? ret.error : ret.value);
    _fillSessions();
}
