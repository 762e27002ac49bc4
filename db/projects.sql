-- Stored procedures: projects, feedback and teaching resources. Parameters share the columns' names, so every column
-- is named with its table's alias.
DELIMITER //

-- The latest project of each faculty member of a department.
CREATE PROCEDURE co_getrecentprojectbydeptid(IN departmentid INT)
BEGIN
    SELECT e.employeeid AS EmployeeId, p.projectid AS ProjectId, e.employeename AS EmployeeName, p.projectname AS ProjectName
    FROM tblprojects p INNER JOIN tblemployees e ON e.employeeid = p.employeeid
    WHERE e.departmentid = departmentid
        AND p.projectid = (SELECT q.projectid FROM tblprojects q WHERE q.employeeid = p.employeeid ORDER BY q.startedon DESC, q.projectid DESC LIMIT 1)
    ORDER BY e.employeename;
END //

-- A faculty member's project's reviews, oldest first.
CREATE PROCEDURE co_getprojectreviews(IN employeeid INT, IN projectid INT)
BEGIN
    SELECT DATE_FORMAT(r.dor, '%d/%m/%Y') AS DOR, r.percentagecompletion AS PercentageCompletion, r.remarks AS Remarks
    FROM tblprojectreviews r INNER JOIN tblprojects p ON p.projectid = r.projectid
    WHERE p.employeeid = employeeid AND p.projectid = projectid ORDER BY r.dor;
END //

-- Past students' projects whose id is the word or whose name holds it.
CREATE PROCEDURE co_projectsearch(IN searchword VARCHAR(200), IN usercode VARCHAR(20))
BEGIN
    SELECT p.projectid AS ProjectId, p.projectname AS ProjectName, p.batch AS Batch, p.abstractfileext AS AbstractFileExt
    FROM tblstudentprojects p
    WHERE CAST(p.projectid AS CHAR) = searchword OR p.projectname LIKE CONCAT('%', searchword, '%') ORDER BY p.projectname;
END //

CREATE PROCEDURE co_getfeedbackcategories()
BEGIN
    SELECT c.id AS CategoryId, c.cat AS CategoryDescription FROM feedback_category c WHERE c.active = 1 ORDER BY c.cat;
END //

CREATE PROCEDURE co_getfeedbackquestions(IN categoryid INT)
BEGIN
    SELECT q.questionid AS QuestionId, q.question AS Question, q.activestatus FROM tblfeedbackquestions q
    WHERE q.categoryid = categoryid ORDER BY q.questionid;
END //

-- Adds a category's question (questionid 0) or changes one.
CREATE PROCEDURE co_insertupdatefeedbackquestion(IN questionid INT, IN question VARCHAR(300), IN categoryid INT, IN activestatus TINYINT)
BEGIN
    IF questionid = 0 THEN
        INSERT INTO tblfeedbackquestions (categoryid, question, activestatus) VALUES (categoryid, question, activestatus);
        SELECT 'Question added' AS message;
    ELSE
        UPDATE tblfeedbackquestions q SET q.question = question, q.categoryid = categoryid, q.activestatus = activestatus
        WHERE q.questionid = questionid;
        SELECT 'Question saved' AS message;
    END IF;
END //

CREATE PROCEDURE co_deletefeedbackquestion(IN questionid INT)
BEGIN
    DELETE FROM tblfeedbackquestions WHERE tblfeedbackquestions.questionid = questionid;
    SELECT 'Question deleted' AS message;
END //

-- The feedback past students of a class gave: the questions, the forms, their ratings, and the rating scale.
CREATE PROCEDURE co_getalumnifeedback(IN courseid INT, IN branchid INT, IN batch INT, IN forthesemester INT, IN sectionid INT, IN termid INT)
BEGIN
    CREATE TEMPORARY TABLE forms AS SELECT f.feedbackid, f.studentid FROM tblalumnifeedback f
    WHERE f.courseid = courseid AND f.branchid = branchid AND f.batch = batch AND f.semester = forthesemester AND f.sectionid = sectionid
        AND f.termid = termid;
    SELECT DISTINCT q.questionid, q.question FROM tblfeedbackquestions q INNER JOIN tblalumnifeedbackanswers a ON a.questionid = q.questionid
    WHERE a.feedbackid IN (SELECT feedbackid FROM forms) ORDER BY q.questionid;
    SELECT f.feedbackid, r.rollno, st.studentname FROM forms f INNER JOIN tblrollnumbers r ON r.studentid = f.studentid
        INNER JOIN tblstudents st ON st.studentid = f.studentid ORDER BY r.rollno;
    SELECT a.feedbackid, a.questionid, a.rating FROM tblalumnifeedbackanswers a WHERE a.feedbackid IN (SELECT feedbackid FROM forms);
    SELECT 1 AS rating, 'Poor' AS description UNION ALL SELECT 2, 'Fair' UNION ALL SELECT 3, 'Good' UNION ALL SELECT 4, 'Very good'
        UNION ALL SELECT 5, 'Excellent';
    DROP TEMPORARY TABLE forms;
END //

-- Each activity of an exam phase with the students who rated it and their points.
CREATE PROCEDURE co_getgeneralactivityfeedbackreport(IN examid INT)
BEGIN
    SELECT a.activity AS Particulars, COUNT(*) AS NoOfStudents, SUM(a.points) AS TotalPoints FROM tblactivityfeedback a
    WHERE a.phase = examid GROUP BY a.activity ORDER BY a.activity;
END //

CREATE PROCEDURE co_getresourcetypes()
BEGIN
    SELECT t.resourcetypeid, t.resourcetype FROM tblresourcetypes t ORDER BY t.resourcetypeid;
END //

-- A user's resources for a course, branch and semester (0, 0 and -1: all) of a type (0: all).
CREATE PROCEDURE co_getresources(IN courseid INT, IN branchid INT, IN resourcetype INT, IN semesterid INT, IN userid INT)
BEGIN
    SELECT r.resourceid, r.resourcetitle, DATE_FORMAT(r.uploadedon, '%d/%m/%Y') AS uploadedon, COALESCE(e.employeename, r.uploadedby) AS uploadedby,
        r.filename AS FileName
    FROM tblresources r LEFT JOIN tblemployees e ON e.employeeid = r.uploadedby
    WHERE r.uploadedby = userid AND (courseid = 0 OR r.courseid = courseid) AND (branchid = 0 OR r.branchid = branchid)
        AND (semesterid = -1 OR r.semesterid = semesterid) AND (resourcetype = 0 OR r.resourcetypeid = resourcetype)
    ORDER BY r.uploadedon DESC, r.resourceid DESC;
END //

-- The resources whose title holds the keyword, of a type (0: all).
CREATE PROCEDURE co_searchresources(IN userid INT, IN resourcetype INT, IN keyword VARCHAR(100))
BEGIN
    SELECT r.resourceid, r.resourcetitle, r.filename AS FileName FROM tblresources r
    WHERE r.resourcetitle LIKE CONCAT('%', keyword, '%') AND (resourcetype = 0 OR r.resourcetypeid = resourcetype)
    ORDER BY r.resourcetitle;
END //

CREATE PROCEDURE co_deleteresource(IN resourceid INT)
BEGIN
    DELETE FROM tblresources WHERE tblresources.resourceid = resourceid;
END //

DELIMITER ;
