-- Stored procedures: a faculty member's dashboard. Parameters share the columns' names, so every column is named
-- with its table's alias.
DELIMITER //

-- For each subject section a faculty member teaches: the absentees of a date (dd/mm/yyyy) and the lesson plan's
-- sessions covered on their planned date, before it (leading) and those not covered by it (lagging); then their
-- pending assignments; then their conferences of this year.
CREATE PROCEDURE co_getfacultydashboarddata(IN empid INT, IN doa VARCHAR(10))
BEGIN
    DECLARE dt DATE DEFAULT STR_TO_DATE(NULLIF(doa, ''), '%d/%m/%Y');
    SELECT t.subjectid, t.sectionid AS sectionname,
        (SELECT COUNT(DISTINCT a.studentid) FROM tblabsentees a INNER JOIN tblrollnumbers r ON r.studentid = a.studentid
            WHERE a.doa = dt AND a.subjectid = t.subjectid AND r.sectionid = t.sectionid) AS noofabsentees,
        (SELECT COUNT(*) FROM tbllessonplan p INNER JOIN tblunitscovered u ON u.subjectid = p.subjectid AND u.sectionid = p.sectionid AND u.sessionno = p.sessionno
            WHERE p.subjectid = t.subjectid AND p.sectionid = t.sectionid AND u.dateofteach = p.planneddate) AS intimesessions,
        (SELECT COUNT(*) FROM tbllessonplan p INNER JOIN tblunitscovered u ON u.subjectid = p.subjectid AND u.sectionid = p.sectionid AND u.sessionno = p.sessionno
            WHERE p.subjectid = t.subjectid AND p.sectionid = t.sectionid AND u.dateofteach < p.planneddate) AS leadingsessions,
        (SELECT COUNT(*) FROM tbllessonplan p WHERE p.subjectid = t.subjectid AND p.sectionid = t.sectionid AND p.planneddate < CURDATE()
            AND NOT EXISTS (SELECT 1 FROM tblunitscovered u WHERE u.subjectid = p.subjectid AND u.sectionid = p.sectionid
                AND u.sessionno = p.sessionno AND u.dateofteach <= p.planneddate)) AS laggingsessions
    FROM (SELECT DISTINCT t2.subjectid, t2.sectionid FROM tbltimetable t2 WHERE t2.employeeid = empid) t;
    SELECT g.subjectid, g.sectionid, g.title AS subjectname, g.internaltype, g.title, DATE_FORMAT(g.duedate, '%d/%m/%Y') AS duedate,
        (SELECT COUNT(*) FROM tblassignmentresponses x WHERE x.assignmentid = g.assignmentid) AS responses
    FROM tblassignments g WHERE g.employeeid = empid AND g.duedate >= dt ORDER BY g.duedate;
    SELECT f.theme, f.organization, DATE_FORMAT(f.fromdate, '%d/%m/%Y') AS fromdate FROM tblfacultyconferences f
    WHERE f.employeeid = empid AND YEAR(f.fromdate) = YEAR(CURDATE()) ORDER BY f.fromdate;
END //

-- A faculty member's leave requests.
CREATE PROCEDURE co_getemployeeleavehistory(IN empid INT)
BEGIN
    SELECT l.slno, t.leavetype, DATE_FORMAT(l.fromdate, '%d/%m/%Y') AS fromdate, DATE_FORMAT(l.todate, '%d/%m/%Y') AS todate, l.noofdays,
        CASE l.status WHEN 'A' THEN 'Approved' WHEN 'D' THEN 'Declined' WHEN 'C' THEN 'Cancelled' ELSE 'Pending' END AS status
    FROM tblleaverequests l INNER JOIN tblleavetypes t ON t.leavetypeid = l.leavetypeid WHERE l.employeeid = empid ORDER BY l.fromdate DESC;
END //

-- The students of a subject's class section with the classes of the subject held and attended.
CREATE PROCEDURE co_getsubjectattendancesummary(IN subjectid SMALLINT, IN sectionid SMALLINT)
BEGIN
    SELECT r.rollno AS RollNo, st.studentname AS StudentName, COUNT(h.periodno) AS ClassesHeld, COUNT(h.periodno) - COUNT(a.studentid) AS ClassesAttended
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid
    INNER JOIN tblsubjects sub ON sub.courseid = r.cid AND sub.branchid = r.branchid AND sub.semesterid = r.semesterid
    LEFT JOIN tblclassesheld h ON h.cid = r.cid AND h.branchid = r.branchid AND h.semesterid = r.semesterid AND h.sectionid = r.sectionid
        AND h.subjectid = sub.subjectid AND (h.batch = '' OR h.batch = r.batchid)
    LEFT JOIN tblabsentees a ON a.studentid = r.studentid AND a.doa = h.doa AND a.periodno = h.periodno
    WHERE sub.subjectid = subjectid AND r.sectionid = sectionid
    GROUP BY r.studentid, r.rollno, st.studentname ORDER BY r.rollno;
END //

-- A faculty member's classes on a date (dd-Mon-yyyy): the time table's periods of that day of the week.
CREATE PROCEDURE co_getemployeeschedule(IN empid INT, IN doa VARCHAR(20))
BEGIN
    SELECT t.periodno, sub.subjectname, c.coursename, COALESCE(b.branchcode, '') AS branch, s.semestername, CHAR(64 + t.sectionid USING utf8mb4) AS section
    FROM tbltimetable t INNER JOIN tblsubjects sub ON sub.subjectid = t.subjectid INNER JOIN tblcourses c ON c.courseid = t.cid
    INNER JOIN tblsemesters s ON s.semesterid = t.semesterid LEFT JOIN tblbranches b ON b.branchid = t.branchid
    WHERE t.employeeid = empid AND t.dayofweek = DAYOFWEEK(STR_TO_DATE(doa, '%d-%b-%Y')) ORDER BY t.periodno;
END //

-- The file of an assignment (type a) or the files of its responses.
CREATE PROCEDURE co_getstudentsassignmentsattachments(IN assignmentid INT, IN type VARCHAR(1))
BEGIN
    SELECT g.attachment AS Attachment FROM tblassignments g WHERE type = 'a' AND g.assignmentid = assignmentid AND g.attachment IS NOT NULL
    UNION ALL
    SELECT x.filename FROM tblassignmentresponses x WHERE type <> 'a' AND x.assignmentid = assignmentid AND x.filename IS NOT NULL;
END //

DELIMITER ;
