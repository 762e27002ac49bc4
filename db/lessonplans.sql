-- Stored procedures: lesson plans, sessions conducted, teaching load, past time tables and internal exams.
-- Parameters share the columns' names, so every column is named with its table's alias.
DELIMITER //

-- The subjects and sections a faculty member teaches (by the time table); SubjectValue is
-- subjectid~sectionid~courseid~semesterid.
CREATE PROCEDURE co_getemployeesubjects(IN empid INT)
BEGIN
    SELECT DISTINCT CONCAT(sub.subjectname, ' (', s.semestername, ', ', COALESCE(b.branchcode, ''), ' ', CHAR(64 + t.sectionid), ')') AS Subject,
        CONCAT(t.subjectid, '~', t.sectionid, '~', t.cid, '~', t.semesterid) AS SubjectValue, s.semestername AS SemesterName,
        t.sectionid AS sectionname, sub.subjectcode AS shortform, y.yearname AS yearcode, COALESCE(b.branchcode, '') AS branch
    FROM tbltimetable t INNER JOIN tblsubjects sub ON sub.subjectid = t.subjectid INNER JOIN tblsemesters s ON s.semesterid = t.semesterid
    INNER JOIN tblyears y ON y.yearid = s.yearid LEFT JOIN tblbranches b ON b.branchid = t.branchid
    WHERE t.employeeid = empid ORDER BY Subject;
END //

-- A subject section's lesson plan against what was covered, and the faculty who teach it (a list with a leading comma).
CREATE PROCEDURE co_getlplan(IN subjectid SMALLINT, IN sectionid SMALLINT, OUT faculty VARCHAR(500))
BEGIN
    SELECT COALESCE(CONCAT(',', GROUP_CONCAT(DISTINCT e.employeename ORDER BY e.employeename SEPARATOR ',')), '') INTO faculty
    FROM tbltimetable t INNER JOIN tblemployees e ON e.employeeid = t.employeeid
    WHERE t.subjectid = subjectid AND t.sectionid = sectionid;
    SELECT p.sessionno, COALESCE(DATE_FORMAT(p.planneddate, '%d/%m/%Y'), '') AS PDate, p.unit AS UnitNo, p.topics AS PlanTopics,
        COALESCE(DATE_FORMAT(u.dateofteach, '%d/%m/%Y'), '') AS coveredon, COALESCE(u.topics, '') AS ConveredTopics
    FROM tbllessonplan p LEFT JOIN tblunitscovered u ON u.subjectid = p.subjectid AND u.sectionid = p.sectionid AND u.sessionno = p.sessionno
    WHERE p.subjectid = subjectid AND p.sectionid = sectionid ORDER BY p.sessionno;
END //

-- A subject's planned sessions (all sections), or one of them.
CREATE PROCEDURE co_getlessonplans(IN subjectid SMALLINT, IN sessionno INT)
BEGIN
    SELECT p.sessionno, p.sectionid, p.unit, p.topics, COALESCE(DATE_FORMAT(p.planneddate, '%d/%m/%Y'), '') AS planneddate,
        COALESCE(e.employeename, '') AS faculty,
        (SELECT COALESCE(DATE_FORMAT(MAX(u.dateofteach), '%d/%m/%Y'), '') FROM tblunitscovered u
            WHERE u.subjectid = p.subjectid AND u.sectionid = p.sectionid AND u.sessionno = p.sessionno) AS coveredon
    FROM tbllessonplan p LEFT JOIN tblemployees e ON e.employeeid = p.employeeid
    WHERE p.subjectid = subjectid AND (sessionno = 0 OR p.sessionno = sessionno) ORDER BY p.sessionno, p.sectionid;
END //

-- A student's subjects (by roll number) with the faculty who teach the student's section; the section comes back.
CREATE PROCEDURE co_showstudentsubjects(IN rollno VARCHAR(20), OUT section SMALLINT)
BEGIN
    SELECT r.sectionid INTO section FROM tblrollnumbers r WHERE r.rollno = rollno;
    SELECT sub.subjectid AS SubjectId, sub.subjectname AS SubjectName, COALESCE(MIN(t.employeeid), 0) AS EmployeeId,
        COALESCE(MIN(e.employeename), '') AS EmployeeName
    FROM tblrollnumbers r INNER JOIN tblsubjects sub ON sub.courseid = r.cid AND sub.branchid = r.branchid AND sub.semesterid = r.semesterid
    LEFT JOIN tbltimetable t ON t.subjectid = sub.subjectid AND t.sectionid = r.sectionid
    LEFT JOIN tblemployees e ON e.employeeid = t.employeeid
    WHERE r.rollno = rollno AND sub.subjecttype <> 'S'
    GROUP BY sub.subjectid, sub.subjectname ORDER BY sub.subjectname;
END //

-- The sessions a faculty member covered of a subject for a section.
CREATE PROCEDURE co_getunitscovered(IN employeeid INT, IN subjectid SMALLINT, IN sectionid SMALLINT)
BEGIN
    SELECT u.unit AS Unit, DATE_FORMAT(u.dateofteach, '%d/%m/%Y') AS DateOfTeach, u.noofperiods AS NoOfPeriods, u.topics AS Topics
    FROM tblunitscovered u WHERE u.employeeid = employeeid AND u.subjectid = subjectid AND u.sectionid = sectionid
    ORDER BY u.dateofteach, u.sessionno;
END //

-- Copies a subject section's lesson plan to another subject section, replacing its plan.
CREATE PROCEDURE co_copylessonplan(IN sourcesubject SMALLINT, IN destinationsubject SMALLINT, IN fromsection SMALLINT, IN tosection SMALLINT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM tbllessonplan p WHERE p.subjectid = sourcesubject AND p.sectionid = fromsection) THEN
        SELECT 'There is no lesson plan to copy' AS message;
    ELSE
        DROP TEMPORARY TABLE IF EXISTS tmpplan;
        CREATE TEMPORARY TABLE tmpplan AS SELECT p.sessionno, p.unit, p.topics, p.employeeid, p.planneddate
        FROM tbllessonplan p WHERE p.subjectid = sourcesubject AND p.sectionid = fromsection;
        DELETE p FROM tbllessonplan p WHERE p.subjectid = destinationsubject AND p.sectionid = tosection;
        INSERT INTO tbllessonplan (subjectid, sectionid, sessionno, unit, topics, employeeid, planneddate)
        SELECT destinationsubject, tosection, t.sessionno, t.unit, t.topics, t.employeeid, t.planneddate FROM tmpplan t;
        SELECT CONCAT(ROW_COUNT(), ' sessions of the lesson plan copied') AS message;
    END IF;
END //

-- A past year's lesson plan of a subject section, from that year's table (tablename); nothing when there is no such table.
CREATE PROCEDURE co_getpreviouslessonplan(IN tablename VARCHAR(64), IN subjectid SMALLINT, IN sectionid SMALLINT)
BEGIN
    IF EXISTS (SELECT 1 FROM information_schema.TABLES i WHERE i.TABLE_SCHEMA = DATABASE() AND i.TABLE_NAME = tablename) THEN
        SET @lplansql = CONCAT('SELECT l.faculty, l.pdate, l.unitno, l.plantopics, l.unit, l.coveredtopics FROM `', REPLACE(tablename, '`', ''),
            '` l WHERE l.subjectid = ? AND l.sectionid = ? ORDER BY l.sessionno');
        PREPARE lplan FROM @lplansql;
        EXECUTE lplan USING subjectid, sectionid;
        DEALLOCATE PREPARE lplan;
    END IF;
END //

-- A class section's time tables of an academic year (heads) and their periods (details).
CREATE PROCEDURE co_getprevioustimetable(IN courseid INT, IN branchid INT, IN semesterid INT, IN sectionid SMALLINT, IN academicyear INT)
BEGIN
    SELECT t.selectionid, t.batch, t.wef FROM tbltimetables t
    WHERE t.cid = courseid AND t.branchid = branchid AND t.semesterid = semesterid AND t.sectionid = sectionid AND t.academicyear = academicyear
    ORDER BY t.selectionid;
    SELECT d.selectionid, d.dayid, d.period, d.subjectid, sub.subjectname, COALESCE(e.employeename, '') AS faculty, d.batchid, sub.subjectcode AS shortform
    FROM tbltimetables t INNER JOIN tbltimetableperiods d ON d.selectionid = t.selectionid
    INNER JOIN tblsubjects sub ON sub.subjectid = d.subjectid LEFT JOIN tblemployees e ON e.employeeid = d.employeeid
    WHERE t.cid = courseid AND t.branchid = branchid AND t.semesterid = semesterid AND t.sectionid = sectionid AND t.academicyear = academicyear
    ORDER BY d.selectionid, d.dayid, d.period, d.batchid;
END //

-- A subject section's planned sessions with when each was conducted and its verification.
CREATE PROCEDURE co_getsubjectsessions(IN subjectid SMALLINT, IN sectionid SMALLINT)
BEGIN
    SELECT p.sessionno AS SessionId, p.unit AS Chapter, p.topics AS Part, COALESCE(DATE_FORMAT(c.conductedon, '%d/%m/%Y'), '') AS ConductedOn,
        CASE c.verifiedbyhod WHEN 1 THEN 'True' WHEN 0 THEN 'False' ELSE '' END AS VerifiedBy, COALESCE(c.remarks, '') AS Remarks,
        COALESCE(c.serialno, 0) AS SerialNo
    FROM tbllessonplan p LEFT JOIN tblsessionsconducted c ON c.subjectid = p.subjectid AND c.sessionid = p.sessionno AND c.sectionid = p.sectionid
    WHERE p.subjectid = subjectid AND p.sectionid = sectionid ORDER BY p.sessionno;
END //

-- The date a session was conducted on: a new record (serialno 0) or a change of one.
CREATE PROCEDURE co_savesubjectsessionconductedon(IN serialno INT, IN subjectid SMALLINT, IN empid INT, IN sessionid TINYINT,
    IN sectionid SMALLINT, IN conductedon VARCHAR(50))
main: BEGIN
    DECLARE dt DATE DEFAULT STR_TO_DATE(NULLIF(conductedon, ''), '%Y-%m-%d');
    IF dt IS NULL THEN
        SELECT 'Enter a valid date' AS message;
        LEAVE main;
    END IF;
    IF serialno > 0 THEN
        UPDATE tblsessionsconducted c SET c.conductedon = dt, c.employeeid = empid WHERE c.serialno = serialno;
    ELSE
        INSERT INTO tblsessionsconducted (subjectid, sessionid, sectionid, employeeid, conductedon) VALUES (subjectid, sessionid, sectionid, empid, dt);
    END IF;
    SELECT 'Session conducted on saved' AS message;
END //

-- The sessions conducted for a class section on a date (dd/mm/yyyy).
CREATE PROCEDURE co_getconductedsessions(IN branchid INT, IN semesterid INT, IN sectionid SMALLINT, IN conductedon VARCHAR(50))
BEGIN
    SELECT c.serialno AS SerialNo, c.sessionid AS SessionId, sub.subjectname AS SubjectName, e.employeename AS EmployeeName,
        COALESCE(c.verifiedbyhod, FALSE) AS VerifiedByHOD, COALESCE(c.remarks, '') AS Remarks
    FROM tblsessionsconducted c INNER JOIN tblsubjects sub ON sub.subjectid = c.subjectid
    INNER JOIN tblemployees e ON e.employeeid = c.employeeid
    WHERE sub.branchid = branchid AND sub.semesterid = semesterid AND c.sectionid = sectionid
      AND c.conductedon = STR_TO_DATE(conductedon, '%d/%m/%Y')
    ORDER BY c.sessionid;
END //

CREATE PROCEDURE co_updatesubjectsessionverified(IN serialno INT, IN verify TINYINT, IN remarks VARCHAR(200))
BEGIN
    UPDATE tblsessionsconducted c SET c.verifiedbyhod = verify, c.remarks = remarks WHERE c.serialno = serialno;
    SELECT IF(ROW_COUNT() >= 0, 'Verification saved', 'No such session') AS message;
END //

-- Departments (all for 0).
CREATE PROCEDURE co_getdepartments(IN departmentid INT)
BEGIN
    SELECT d.departmentid AS DepartmentId, d.departmentname AS DepartmentName FROM tbldepartments d
    WHERE departmentid = 0 OR d.departmentid = departmentid ORDER BY d.departmentname;
END //

-- A class section's subjects with their faculty and weekly periods (time table).
CREATE PROCEDURE co_teachingloadbyclass(IN courseid INT, IN branchid INT, IN semesterid INT, IN section SMALLINT)
BEGIN
    SELECT sub.subjectname AS Subject, e.employeename AS Faculty, d.departmentname AS Department, sub.subjecttype AS SubjectType,
        COUNT(*) AS NoOfSessions
    FROM tbltimetable t INNER JOIN tblsubjects sub ON sub.subjectid = t.subjectid INNER JOIN tblemployees e ON e.employeeid = t.employeeid
    INNER JOIN tbldepartments d ON d.departmentid = e.departmentid
    WHERE t.cid = courseid AND t.branchid = branchid AND t.semesterid = semesterid AND t.sectionid = section
    GROUP BY sub.subjectid, sub.subjectname, e.employeename, d.departmentname, sub.subjecttype ORDER BY sub.subjectname, e.employeename;
END //

-- A department's faculty, and the weekly theory and lab periods each takes a class section.
CREATE PROCEDURE co_teachingloadbydepartment(IN departmentid INT)
BEGIN
    SELECT e.employeeid AS EmployeeId, e.employeename AS EmployeeName FROM tblemployees e
    WHERE e.departmentid = departmentid ORDER BY e.employeename;
    SELECT t.employeeid AS EmployeeId, sub.subjectname AS SubjectName, c.coursename AS CourseName, COALESCE(b.branchcode, '') AS Branch,
        s.semestername AS SemesterName, t.sectionid AS SectionName,
        NULLIF(SUM(sub.subjecttype <> 'L'), 0) AS TheorySessions, NULLIF(SUM(sub.subjecttype = 'L'), 0) AS LabSessions
    FROM tbltimetable t INNER JOIN tblemployees e ON e.employeeid = t.employeeid INNER JOIN tblsubjects sub ON sub.subjectid = t.subjectid
    INNER JOIN tblcourses c ON c.courseid = t.cid INNER JOIN tblsemesters s ON s.semesterid = t.semesterid
    LEFT JOIN tblbranches b ON b.branchid = t.branchid
    WHERE e.departmentid = departmentid
    GROUP BY t.employeeid, sub.subjectid, sub.subjectname, c.coursename, b.branchcode, s.semestername, t.sectionid
    ORDER BY t.employeeid, sub.subjectname;
END //

CREATE PROCEDURE co_getinternalexams(IN courseid INT, IN semesterid INT)
BEGIN
    SELECT x.examid AS ExamId, x.examname AS ExamName FROM tblinternalexams x
    WHERE x.courseid = courseid AND x.semesterid = semesterid ORDER BY x.examid;
END //

DELIMITER ;
