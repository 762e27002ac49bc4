-- Stored procedures: certificates and transfer certificates. Parameters share the columns' names, so every column is
-- named with its table's alias.
DELIMITER //

-- The academic year now, as 2026-2027 (a year starts in June).
CREATE FUNCTION co_academicyear() RETURNS VARCHAR(9) NOT DETERMINISTIC
BEGIN
    DECLARE startyear INT DEFAULT IF(MONTH(CURDATE()) >= 6, YEAR(CURDATE()), YEAR(CURDATE()) - 1);
    RETURN CONCAT(startyear, '-', startyear + 1);
END //

-- The transfer certificate of the students whose roll numbers start with the one given, not yet handed over.
CREATE PROCEDURE co_getstudentstcissuedetails(IN rollno VARCHAR(20))
BEGIN
    SELECT r.studentid AS StudentId, r.rollno AS RollNo, st.studentname AS StudentName, DATE_FORMAT(t.tcdate, '%d/%m/%Y') AS TCDate,
        DATE_FORMAT(t.dateofleaving, '%d/%m/%Y') AS DateOfLeaving, DATE_FORMAT(t.appfortcdate, '%d/%m/%Y') AS AppForTCDate
    FROM tbltcdetails t INNER JOIN tblrollnumbers r ON r.studentid = t.studentid INNER JOIN tblstudents st ON st.studentid = r.studentid
    WHERE r.rollno LIKE CONCAT(rollno, '%') AND t.issuedon IS NULL ORDER BY r.rollno;
END //

-- Records the transfer certificates of the roll numbers (separated by commas) handed over today.
CREATE PROCEDURE co_inserttcissuedetails(IN rollnos VARCHAR(4000))
BEGIN
    UPDATE tbltcdetails t INNER JOIN tblrollnumbers r ON r.studentid = t.studentid SET t.issuedon = CURDATE()
    WHERE FIND_IN_SET(r.rollno, REPLACE(rollnos, ' ', '')) > 0 AND t.issuedon IS NULL;
    SELECT CONCAT(ROW_COUNT(), ' transfer certificates issued') AS message;
END //

-- A student's class by roll number (with its year and the semester's place in the course), then the parents' address.
CREATE PROCEDURE co_getparentscorrespondencedetails(IN rollno VARCHAR(20))
BEGIN
    SELECT r.studentid AS StudentId, st.studentname AS StudentName, b.branchname AS BranchName, s.semestername AS SemesterName,
        CHAR(64 + r.sectionid USING utf8mb4) AS SectionId, s.yearid AS YearId,
        (SELECT COUNT(*) FROM tblsemesters s2 WHERE s2.courseid = s.courseid AND s2.semesterid <= s.semesterid) AS SemesterNo
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid INNER JOIN tblbranches b ON b.branchid = r.branchid
        INNER JOIN tblsemesters s ON s.semesterid = r.semesterid
    WHERE r.rollno = rollno;
    SELECT d.fathername AS FatherName, d.address AS Address
    FROM tblrollnumbers r INNER JOIN tblstudentdetails d ON d.studentid = r.studentid WHERE r.rollno = rollno;
END //

-- A class section's students; status R: only those who have not left the college.
CREATE PROCEDURE co_getstudentsbycoursebranch(IN courseid INT, IN branchid INT, IN semesterid INT, IN sectionid INT, IN status CHAR(1))
BEGIN
    SELECT r.studentid AS StudentId, r.rollno AS RollNo, st.studentname AS StudentName
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid LEFT JOIN tblstudentdetails d ON d.studentid = r.studentid
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND r.sectionid = sectionid
        AND (status <> 'R' OR COALESCE(d.leftthecollege, 0) = 0)
    ORDER BY r.rollno;
END //

-- What the certificates of a type print for the roll numbers (separated by commas), with the type's next serial number;
-- then the certificates of that type already issued to them.
CREATE PROCEDURE co_getstudentsbyrollnos(IN rollnos VARCHAR(4000), IN certificatetype VARCHAR(2))
BEGIN
    SELECT r.studentid, COALESCE((SELECT c.serialno FROM tblcertificateserials c WHERE c.certificatetype = certificatetype), 0) AS serialno,
        d.gender, st.studentname, d.fathername, CONCAT(y.yearname, ' ', co.coursename) AS yearcoursename, b.branchcode AS branch,
        b.branchname, r.rollno, co_academicyear() AS batch, co.coursename AS course, d.joinedbatch,
        DATE_FORMAT(d.dob, '%d/%m/%Y') AS dob, d.address, co.coursename, d.joinedbatch AS acadamicbatch,
        COALESCE(n.noofyears, 4) AS noofyears, COALESCE(n.noofyears, 4) AS noofyear, y.yearname, d.admissionno, r.cid AS courseid
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid INNER JOIN tblstudentdetails d ON d.studentid = r.studentid
        INNER JOIN tblcourses co ON co.courseid = r.cid INNER JOIN tblbranches b ON b.branchid = r.branchid
        INNER JOIN tblsemesters s ON s.semesterid = r.semesterid INNER JOIN tblyears y ON y.yearid = s.yearid
        LEFT JOIN tblcoursedurations n ON n.courseid = r.cid
    WHERE FIND_IN_SET(r.rollno, REPLACE(rollnos, ' ', '')) > 0 ORDER BY r.rollno;
    SELECT r.rollno, st.studentname, GROUP_CONCAT(DATE_FORMAT(i.issuedon, '%d/%m/%Y') ORDER BY i.issuedon) AS issueddates,
        GROUP_CONCAT(COALESCE(e.employeename, i.issuedby) ORDER BY i.issuedon) AS usernames
    FROM tblissuedcertificates i INNER JOIN tblrollnumbers r ON r.studentid = i.studentid INNER JOIN tblstudents st ON st.studentid = r.studentid
        LEFT JOIN tblemployees e ON e.employeeid = i.issuedby
    WHERE i.certificatetype = certificatetype AND FIND_IN_SET(r.rollno, REPLACE(rollnos, ' ', '')) > 0
    GROUP BY r.rollno, st.studentname ORDER BY r.rollno;
END //

-- Sets the next serial number of a type of certificate.
CREATE PROCEDURE co_updatecertificatetypeserialno(IN nextserialno INT, IN certificatetype VARCHAR(2))
BEGIN
    INSERT INTO tblcertificateserials (certificatetype, serialno) VALUES (certificatetype, nextserialno)
        ON DUPLICATE KEY UPDATE serialno = nextserialno;
END //

-- The fees the roll numbers (separated by commas) paid; currentyear: only in this academic year.
CREATE PROCEDURE co_getstudentfees(IN rollnos VARCHAR(4000), IN currentyear TINYINT)
BEGIN
    SELECT r.rollno, f.feename, f.paidamount
    FROM tblstudentfees f INNER JOIN tblrollnumbers r ON r.studentid = f.studentid
    WHERE FIND_IN_SET(r.rollno, REPLACE(rollnos, ' ', '')) > 0 AND (currentyear = 0 OR f.academicyear = co_academicyear())
    ORDER BY r.rollno, f.feename;
END //

-- Records a certificate issued to a student.
CREATE PROCEDURE co_savestudentissuedcertificate(IN studentid INT, IN certificatetype VARCHAR(2), IN issuedon DATETIME, IN issuedby SMALLINT)
BEGIN
    INSERT INTO tblissuedcertificates (studentid, certificatetype, issuedon, issuedby) VALUES (studentid, certificatetype, issuedon, issuedby);
END //

-- Whether a day is in a semester's academic calendar (active), and the name of the holiday it is (vacation; NULL on a working day).
CREATE PROCEDURE co_checkdate(IN doa DATE)
BEGIN
    SELECT EXISTS(SELECT 1 FROM tblacademiccalender k WHERE doa BETWEEN k.startdate AND k.enddate) AS active,
        (SELECT COALESCE(h.description, 'Holiday') FROM tblholidays h WHERE h.doa = doa AND h.holidaytype = 'F') AS vacation;
END //

-- A class by its id (branch id * 1000 + semester id).
CREATE PROCEDURE co_getcoursebranchsemester(IN cbsid INT)
BEGIN
    SELECT co.coursename, b.branchcode, s.semestername, y.yearname, s.batch
    FROM tblbranches b INNER JOIN tblcourses co ON co.courseid = b.courseid INNER JOIN tblsemesters s ON s.courseid = b.courseid
        INNER JOIN tblyears y ON y.yearid = s.yearid
    WHERE b.branchid = cbsid DIV 1000 AND s.semesterid = cbsid MOD 1000;
END //

-- The students of a class (branch id * 1000 + semester id) of a batch (0: any) with their records.
CREATE PROCEDURE co_readactivestudents(IN cbsid INT, IN batchid INT)
BEGIN
    SELECT d.leftthecollege AS leftTheCollege, d.recordtype AS recordType, d.lastname AS Lname, st.studentname AS Fname, r.rollno AS RollNo,
        d.dob AS DOB, co.coursename AS CourseName, b.branchname AS BranchName, b.branchcode AS White_Department, d.roomno AS RootId,
        s.semestername AS Semester, d.cgpa, r.cid AS CourseId
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid INNER JOIN tblstudentdetails d ON d.studentid = r.studentid
        INNER JOIN tblcourses co ON co.courseid = r.cid INNER JOIN tblbranches b ON b.branchid = r.branchid
        INNER JOIN tblsemesters s ON s.semesterid = r.semesterid
    WHERE r.branchid = cbsid DIV 1000 AND r.semesterid = cbsid MOD 1000 AND (batchid = 0 OR s.batch = batchid)
    ORDER BY r.rollno;
END //

-- Whether the warden has starred a student, and the student's narration.
CREATE PROCEDURE co_getstudentnotes(IN rollno VARCHAR(20))
BEGIN
    SELECT d.wardenstarred, d.narration FROM tblstudentdetails d INNER JOIN tblrollnumbers r ON r.studentid = d.studentid WHERE r.rollno = rollno;
END //

-- Records a page a user opened from the menu.
CREATE PROCEDURE co_maintainmenuhistory(IN userid VARCHAR(20), IN menutitle VARCHAR(100))
BEGIN
    INSERT INTO tblmenuhistory (userid, menutitle, openedon) VALUES (userid, menutitle, NOW());
END //

-- A study certificate's preview for <STUDENT rollNo='' fromDate='' todate='' attend='' />: the check, the student and the year,
-- the period and the marks of the last three exams, all the exams, the classes attended, then each of the last three exams
-- (oldest first).
CREATE PROCEDURE co_getstudycertificatedetails(IN inxml TEXT)
BEGIN
    DECLARE roll VARCHAR(20) DEFAULT ExtractValue(inxml, '/STUDENT/@rollNo');
    DECLARE sid INT DEFAULT (SELECT r.studentid FROM tblrollnumbers r WHERE r.rollno = roll);
    SELECT IF(sid IS NULL, 'Invalid roll number', 't') AS returnValue;
    SELECT DATE_FORMAT(CURDATE(), '%d/%m/%Y') AS Today, d.companyname AS companyName, d.companyplace, co.coursename AS CourseName,
        co_academicyear() AS sameDuration
    FROM tblrollnumbers r INNER JOIN tblstudentdetails d ON d.studentid = r.studentid INNER JOIN tblcourses co ON co.courseid = r.cid
    WHERE r.studentid = sid;
    SELECT CAST(NULLIF(ExtractValue(inxml, '/STUDENT/@fromDate'), '') AS DATE) AS fromdate,
        CAST(NULLIF(ExtractValue(inxml, '/STUDENT/@todate'), '') AS DATE) AS todate, ExtractValue(inxml, '/STUDENT/@attend') AS tec,
        s.semestername AS toSem, d.administrator, r.rollno AS rollNo, d.lastname AS Lname, st.studentname AS Fname, b.branchname,
        d.roomno AS rootid,
        (SELECT x.marks FROM tblexamresults x WHERE x.studentid = sid ORDER BY x.examdate DESC LIMIT 2, 1) AS branchmarks,
        (SELECT x.marks FROM tblexamresults x WHERE x.studentid = sid ORDER BY x.examdate DESC LIMIT 1, 1) AS marks,
        (SELECT x.marks FROM tblexamresults x WHERE x.studentid = sid ORDER BY x.examdate DESC LIMIT 0, 1) AS mark
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid INNER JOIN tblstudentdetails d ON d.studentid = r.studentid
        INNER JOIN tblbranches b ON b.branchid = r.branchid INNER JOIN tblsemesters s ON s.semesterid = r.semesterid
    WHERE r.studentid = sid;
    SELECT x.examname, x.marks, x.result FROM tblexamresults x WHERE x.studentid = sid ORDER BY x.examdate;
    SELECT ExtractValue(inxml, '/STUDENT/@attend') AS attended;
    SELECT x.examname AS ExamName, x.maxmarks AS maxMarks, x.minmarks AS minMarks, x.class AS Sem1Class, x.result AS Sem1Result,
        x.result AS SemAv, x.class AS SemClass FROM tblexamresults x WHERE x.studentid = sid ORDER BY x.examdate DESC LIMIT 2, 1;
    SELECT x.examname AS ExamName, x.maxmarks AS maxMarks, x.minmarks AS minMarks, x.class AS Sem1Class, x.result AS Sem1Result,
        x.result AS SemAv, x.class AS SemClass FROM tblexamresults x WHERE x.studentid = sid ORDER BY x.examdate DESC LIMIT 1, 1;
    SELECT x.examname AS ExamName, x.maxmarks AS maxMarks, x.minmarks AS minMarks, x.class AS Sem1Class, x.result AS Sem1Result,
        x.result AS SemAv, x.class AS SemClass FROM tblexamresults x WHERE x.studentid = sid ORDER BY x.examdate DESC LIMIT 0, 1;
END //

-- Saves a study certificate from <DETAILS rollNo='' toYear='' todate='' currentsem='' tosem='' fromdate='' cgpaGrade='' order=''
-- additional='' discontinueDate='' release='' ... />: 't' when saved, then a row per exam of the student with the certificate;
-- CGPA is the text NULL when the student has none.
CREATE PROCEDURE co_savestudycertificate(IN inxml TEXT)
BEGIN
    DECLARE roll VARCHAR(20) DEFAULT ExtractValue(inxml, '/DETAILS/@rollNo');
    DECLARE sid INT DEFAULT (SELECT r.studentid FROM tblrollnumbers r WHERE r.rollno = roll);
    DECLARE serial INT;
    IF sid IS NULL THEN
        SELECT 'Invalid roll number' AS returnvalue;
        SELECT 1 AS serialNo FROM DUAL WHERE FALSE;
    ELSE
        INSERT INTO tblstudycertificates (studentid, fromdate, toyear, currentsem, tosem, reportorder, additional, cgpagrade, discontinuedate,
            released, issuedon)
        VALUES (sid, CAST(ExtractValue(inxml, '/DETAILS/@fromdate') AS DATE), CAST(ExtractValue(inxml, '/DETAILS/@toYear') AS DATE),
            ExtractValue(inxml, '/DETAILS/@currentsem'), ExtractValue(inxml, '/DETAILS/@tosem'), ExtractValue(inxml, '/DETAILS/@order'),
            ExtractValue(inxml, '/DETAILS/@additional') = 'true', ExtractValue(inxml, '/DETAILS/@cgpaGrade'),
            STR_TO_DATE(NULLIF(ExtractValue(inxml, '/DETAILS/@discontinueDate'), ''), '%d/%m/%Y'), ExtractValue(inxml, '/DETAILS/@release') = '1', CURDATE());
        SET serial = LAST_INSERT_ID();
        SELECT 't' AS returnvalue;
        SELECT c.fromdate, '' AS tec, c.toyear, c.tosem AS toSem, d.lastname AS Lname, st.studentname AS Fname, r.rollno AS rollNo,
            c.reportorder AS `order`, c.additional, COALESCE(CAST(d.cgpa AS CHAR), 'NULL') AS CGPA, c.cgpagrade AS cgpaGrade,
            DATE_FORMAT(c.issuedon, '%d/%m/%Y') AS `date`, COALESCE(DATE_FORMAT(c.discontinuedate, '%d/%m/%Y'), '') AS DiscontinueDate,
            YEAR(c.issuedon) AS `year`, c.released AS `Release`, d.administrator, d.companyname AS companyName, d.companyplace, b.branchname,
            co_academicyear() AS sameDuration, co.coursename AS CourseName, c.serialno AS serialNo,
            x.result AS Sem1Class, x.examname AS Branch, x.marks AS SemTotal, x.credits AS TotalCredits, x.class AS cgpaClass,
            x.class AS graduateClass, DATE_FORMAT(x.examdate, '%b-%Y') AS monthYear, x.marks, x.credits AS Credits
        FROM tblstudycertificates c INNER JOIN tblrollnumbers r ON r.studentid = c.studentid INNER JOIN tblstudents st ON st.studentid = r.studentid
            INNER JOIN tblstudentdetails d ON d.studentid = r.studentid INNER JOIN tblbranches b ON b.branchid = r.branchid
            INNER JOIN tblcourses co ON co.courseid = r.cid LEFT JOIN tblexamresults x ON x.studentid = r.studentid
        WHERE c.serialno = serial ORDER BY x.examdate;
    END IF;
END //

DELIMITER ;
