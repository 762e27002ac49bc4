-- Stored procedures: a faculty member's record (time table, load, additional work, conferences, research papers).
-- Parameters share the columns' names, so every column is named with its table's alias.
DELIMITER //

-- A department's staff of a type (T teaching, N non-teaching; any for another value).
CREATE PROCEDURE co_getemployeelist(IN departmentid INT, IN stafftype CHAR(1))
BEGIN
    SELECT e.employeeid AS EmployeeId, e.employeename AS EmployeeName, e.employeecode AS EmployeeCode, e.designation AS Designation
    FROM tblemployees e WHERE e.departmentid = departmentid AND (stafftype NOT IN ('T', 'N') OR e.stafftype = stafftype)
    ORDER BY e.employeename;
END //

-- A faculty member's (by code) weekly time table.
CREATE PROCEDURE co_getemployeetimetable(IN employeecode VARCHAR(20))
BEGIN
    SELECT t.dayofweek, t.periodno, CONCAT(sub.subjectcode, ' (', COALESCE(b.branchcode, ''), ' ', CHAR(64 + t.sectionid), ')') AS class
    FROM tbltimetable t INNER JOIN tblemployees e ON e.employeeid = t.employeeid INNER JOIN tblsubjects sub ON sub.subjectid = t.subjectid
    LEFT JOIN tblbranches b ON b.branchid = t.branchid
    WHERE e.employeecode = employeecode ORDER BY t.dayofweek, t.periodno;
END //

-- A faculty member, and the weekly theory and lab periods they take a class section.
CREATE PROCEDURE co_teachingloadbyemployee(IN employeeid INT)
BEGIN
    SELECT e.employeeid AS EmployeeId, e.employeename AS EmployeeName FROM tblemployees e WHERE e.employeeid = employeeid;
    SELECT sub.subjectname AS SubjectName, c.coursename AS CourseName, COALESCE(b.branchcode, '') AS Branch, s.semestername AS SemesterName,
        CHAR(64 + t.sectionid USING utf8mb4) AS SectionName, NULLIF(SUM(sub.subjecttype <> 'L'), 0) AS TheorySessions, NULLIF(SUM(sub.subjecttype = 'L'), 0) AS LabSessions
    FROM tbltimetable t INNER JOIN tblsubjects sub ON sub.subjectid = t.subjectid INNER JOIN tblcourses c ON c.courseid = t.cid
    INNER JOIN tblsemesters s ON s.semesterid = t.semesterid LEFT JOIN tblbranches b ON b.branchid = t.branchid
    WHERE t.employeeid = employeeid
    GROUP BY sub.subjectid, sub.subjectname, c.coursename, b.branchcode, s.semestername, t.sectionid ORDER BY sub.subjectname;
END //

CREATE PROCEDURE co_getadditionalwork(IN employeeid INT)
BEGIN
    SELECT w.responsibility, DATE_FORMAT(w.fromdate, '%d/%m/%Y') AS fromdate, COALESCE(DATE_FORMAT(w.todate, '%d/%m/%Y'), '') AS todate
    FROM tbladditionalwork w WHERE w.employeeid = employeeid ORDER BY w.fromdate;
END //

-- The conferences and workshops a faculty member attended (of a year; all for 0).
CREATE PROCEDURE co_getfacultyconferences(IN employeeid INT, IN year INT)
BEGIN
    SELECT f.serialno, f.conferencetype, f.theme, DATE_FORMAT(f.fromdate, '%d/%m/%Y') AS fdate, DATE_FORMAT(f.todate, '%d/%m/%Y') AS tdate,
        f.organizedby, f.organization, f.venueid AS venue, f.venuename, f.title,
        DATE_FORMAT(f.fromdate, '%d/%m/%Y') AS AchieveDate, CONCAT(f.theme, ', ', f.organization, ', ', f.venuename) AS AchievementDescription
    FROM tblfacultyconferences f WHERE f.employeeid = employeeid AND (year = 0 OR YEAR(f.fromdate) = year) ORDER BY f.fromdate;
END //

-- A conference a faculty member attended: a new one (serialno 0) or a change of one, with its file names.
CREATE PROCEDURE co_insertupdatefacultyconference(IN serialno INT, IN employeeid INT, IN theme VARCHAR(200), IN fromdate VARCHAR(50),
    IN todate VARCHAR(50), IN organizedby INT, IN organization VARCHAR(200), IN venueid INT, IN venuename VARCHAR(200), IN title VARCHAR(200),
    IN conferencetype CHAR(1), IN paperfile VARCHAR(200), IN certfile VARCHAR(200))
main: BEGIN
    IF STR_TO_DATE(NULLIF(fromdate, ''), '%Y-%m-%d') IS NULL OR STR_TO_DATE(NULLIF(todate, ''), '%Y-%m-%d') IS NULL THEN
        SELECT 'Enter valid from and to dates' AS message;
        LEAVE main;
    END IF;
    IF serialno > 0 THEN
        UPDATE tblfacultyconferences f SET f.theme = theme, f.fromdate = fromdate, f.todate = todate, f.organizedby = organizedby,
            f.organization = organization, f.venueid = venueid, f.venuename = venuename, f.title = title, f.conferencetype = conferencetype,
            f.paperfile = COALESCE(NULLIF(paperfile, ''), f.paperfile), f.certfile = COALESCE(NULLIF(certfile, ''), f.certfile)
        WHERE f.serialno = serialno AND f.employeeid = employeeid;
    ELSE
        INSERT INTO tblfacultyconferences (employeeid, theme, fromdate, todate, organizedby, organization, venueid, venuename, title, conferencetype, paperfile, certfile)
        VALUES (employeeid, theme, fromdate, todate, organizedby, organization, venueid, venuename, title, conferencetype, NULLIF(paperfile, ''), NULLIF(certfile, ''));
    END IF;
    SELECT 'Conference saved' AS message;
END //

CREATE PROCEDURE co_deletefacultyconference(IN serialno INT)
BEGIN
    DELETE f FROM tblfacultyconferences f WHERE f.serialno = serialno;
END //

-- A faculty member's research papers (of a year; all for 0).
CREATE PROCEDURE co_getfacultyresearchpapers(IN employeeid INT, IN year INT)
BEGIN
    SELECT r.serialno AS SerialNo, r.typeofpaper, r.papertitle, r.journal, COALESCE(r.indexfactor, '') AS indexfactor,
        COALESCE(DATE_FORMAT(r.doi, '%d/%m/%Y'), '') AS doi, COALESCE(DATE_FORMAT(r.publicationdate, '%d/%m/%Y'), '') AS publicationdate,
        COALESCE(r.volume, '') AS volume, COALESCE(r.url, '') AS url,
        COALESCE(DATE_FORMAT(r.publicationdate, '%d/%m/%Y'), '') AS ResearchDate, r.typeofpaper AS ResearchType,
        CONCAT(r.papertitle, ', ', r.journal, IF(COALESCE(r.volume, '') = '', '', CONCAT(', ', r.volume))) AS ResearchDescription
    FROM tblresearchpapers r WHERE r.employeeid = employeeid AND (year = 0 OR YEAR(r.publicationdate) = year) ORDER BY r.publicationdate;
END //

-- A research paper: a new one (serialno 0) or a change of one.
CREATE PROCEDURE co_insertupdatefacultyresearchpaper(IN serialno INT, IN employeeid INT, IN papertitle VARCHAR(300), IN journal VARCHAR(200),
    IN indexfactor VARCHAR(50), IN doi VARCHAR(50), IN publicationdate VARCHAR(50), IN url VARCHAR(300), IN volume VARCHAR(50),
    IN typeofpaper CHAR(1), IN filename VARCHAR(200))
main: BEGIN
    IF employeeid = 0 THEN
        SELECT 'Sorry, your session has expired' AS message;
        LEAVE main;
    END IF;
    IF serialno > 0 THEN
        UPDATE tblresearchpapers r SET r.papertitle = papertitle, r.journal = journal, r.indexfactor = indexfactor,
            r.doi = STR_TO_DATE(NULLIF(doi, ''), '%Y-%m-%d'), r.publicationdate = STR_TO_DATE(NULLIF(publicationdate, ''), '%Y-%m-%d'),
            r.url = url, r.volume = volume, r.typeofpaper = typeofpaper, r.filename = COALESCE(NULLIF(filename, ''), r.filename)
        WHERE r.serialno = serialno;
    ELSE
        INSERT INTO tblresearchpapers (employeeid, papertitle, journal, indexfactor, doi, publicationdate, url, volume, typeofpaper, filename)
        VALUES (employeeid, papertitle, journal, indexfactor, STR_TO_DATE(NULLIF(doi, ''), '%Y-%m-%d'), STR_TO_DATE(NULLIF(publicationdate, ''), '%Y-%m-%d'),
            url, volume, typeofpaper, NULLIF(filename, ''));
    END IF;
    SELECT 'Research paper saved' AS message;
END //

CREATE PROCEDURE co_deletefacultyresearchpaper(IN serialno INT)
BEGIN
    DELETE r FROM tblresearchpapers r WHERE r.serialno = serialno;
END //

-- A research paper with its author's department and designation.
CREATE PROCEDURE co_getresearchpaper(IN serialno INT)
BEGIN
    SELECT r.employeeid, e.departmentid, COALESCE(DATE_FORMAT(r.publicationdate, '%d/%m/%Y'), '') AS publicationdate,
        COALESCE(e.designation, '') AS designation, r.journal, r.indexfactor, DATE_FORMAT(r.doi, '%Y-%m-%d') AS doi, r.url, r.volume
    FROM tblresearchpapers r INNER JOIN tblemployees e ON e.employeeid = r.employeeid WHERE r.serialno = serialno;
END //

-- A department's research papers.
CREATE PROCEDURE co_getdepartmentresearchpapers(IN departmentid INT)
BEGIN
    SELECT r.serialno AS SerialNo, e.employeename AS EmployeeName, r.papertitle, r.journal,
        COALESCE(DATE_FORMAT(r.publicationdate, '%d/%m/%Y'), '') AS publicationdate
    FROM tblresearchpapers r INNER JOIN tblemployees e ON e.employeeid = r.employeeid
    WHERE e.departmentid = departmentid ORDER BY r.publicationdate, r.serialno;
END //

-- The students a faculty member counsels.
CREATE PROCEDURE co_getcounsellingstudentsbyemployee(IN employeeid INT)
BEGIN
    SELECT c.studentid AS StudentId, CONCAT(r.rollno, ' - ', st.studentname) AS SName FROM tblcounsellingstudents c
    INNER JOIN tblstudents st ON st.studentid = c.studentid INNER JOIN tblrollnumbers r ON r.studentid = c.studentid
    WHERE c.employeeid = employeeid ORDER BY r.rollno;
END //

-- A faculty member's counselling comments for a student.
CREATE PROCEDURE co_getcounsellingcomments(IN staffid INT, IN studentid INT)
BEGIN
    SELECT k.slno, k.staffcomments AS StaffComments, COALESCE(k.stdcomments, '') AS StdComments, DATE_FORMAT(k.staffcomdate, '%d/%m/%Y') AS StaffComDate
    FROM tblcounsellingcomments k WHERE k.staffid = staffid AND k.studentid = studentid ORDER BY k.staffcomdate, k.slno;
END //

-- A counselling comment: a new one (commentid 0) or a change of one.
CREATE PROCEDURE co_insertupdatecomments(IN commentid INT, IN studentid INT, IN staffid INT, IN comments VARCHAR(500),
    IN response VARCHAR(500), IN commentdate VARCHAR(50))
main: BEGIN
    IF STR_TO_DATE(NULLIF(commentdate, ''), '%Y-%m-%d') IS NULL THEN
        SELECT 'Enter a valid date' AS message;
        LEAVE main;
    END IF;
    IF commentid > 0 THEN
        UPDATE tblcounsellingcomments k SET k.staffcomments = comments, k.stdcomments = response, k.staffcomdate = commentdate
        WHERE k.slno = commentid AND k.staffid = staffid;
    ELSE
        INSERT INTO tblcounsellingcomments (staffid, studentid, staffcomments, stdcomments, staffcomdate)
        VALUES (staffid, studentid, comments, response, commentdate);
    END IF;
    SELECT 'Comment saved' AS message;
END //

CREATE PROCEDURE co_deletecomments(IN commentid INT, IN staffid INT)
BEGIN
    DELETE k FROM tblcounsellingcomments k WHERE k.slno = commentid AND k.staffid = staffid;
    SELECT IF(ROW_COUNT() > 0, 'Comment deleted', 'No such comment') AS message;
END //

DELIMITER ;
