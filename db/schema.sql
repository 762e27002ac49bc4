-- The tables of the CAP database (MariaDB, standing for the site's SQL Server database).

CREATE TABLE tblcourses (
    courseid INT NOT NULL PRIMARY KEY,
    coursename VARCHAR(100) NOT NULL,
    ispg TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE tblbranches (
    branchid INT NOT NULL PRIMARY KEY,
    courseid INT NOT NULL,
    branchname VARCHAR(100) NOT NULL,
    branchcode VARCHAR(20) NOT NULL
);

CREATE TABLE tblyears (
    yearid INT NOT NULL PRIMARY KEY,
    yearname VARCHAR(50) NOT NULL
);

-- a course's year-semesters; batch is the academic batch studying it (NULL when none does)
CREATE TABLE tblsemesters (
    semesterid INT NOT NULL PRIMARY KEY,
    courseid INT NOT NULL,
    yearid INT NOT NULL,
    semestername VARCHAR(50) NOT NULL,
    batch INT NULL
);

CREATE TABLE tblstudents (
    studentid INT NOT NULL PRIMARY KEY,
    studentname VARCHAR(100) NOT NULL
);

-- the class each student is in
CREATE TABLE tblrollnumbers (
    studentid INT NOT NULL PRIMARY KEY,
    rollno VARCHAR(20) NOT NULL UNIQUE,
    cid INT NOT NULL,
    branchid INT NOT NULL,
    semesterid INT NOT NULL,
    sectionid SMALLINT NOT NULL DEFAULT 1,
    batchid SMALLINT NOT NULL DEFAULT 0
);

-- the periods a class was held
CREATE TABLE tblclassesheld (
    doa DATE NOT NULL,
    cid INT NOT NULL,
    branchid INT NOT NULL,
    semesterid INT NOT NULL,
    sectionid SMALLINT NOT NULL,
    periodno SMALLINT NOT NULL,
    subjectid SMALLINT NOT NULL DEFAULT 0,
    batch VARCHAR(5) NOT NULL DEFAULT '',
    PRIMARY KEY (doa, cid, branchid, semesterid, sectionid, periodno, batch)
);

-- the students absent in a period
CREATE TABLE tblabsentees (
    doa DATE NOT NULL,
    studentid INT NOT NULL,
    periodno SMALLINT NOT NULL,
    subjectid SMALLINT NOT NULL DEFAULT 0,
    exportedby VARCHAR(15) NULL,
    fnid SMALLINT NULL,
    PRIMARY KEY (doa, studentid, periodno)
);

-- a class's subjects; subjecttype T theory, L lab (held batch-wise), Z elective
CREATE TABLE tblsubjects (
    subjectid SMALLINT NOT NULL PRIMARY KEY,
    subjectname VARCHAR(100) NOT NULL,
    subjectcode VARCHAR(20) NOT NULL,
    courseid INT NOT NULL,
    branchid INT NOT NULL,
    semesterid INT NOT NULL,
    subjecttype CHAR(1) NOT NULL DEFAULT 'T'
);

-- a student's classes held and attended in a subject in a month, as last recalculated
CREATE TABLE tblmonthlyattendance (
    studentid INT NOT NULL,
    subjectid SMALLINT NOT NULL,
    month TINYINT NOT NULL,
    year SMALLINT NOT NULL,
    classesheld SMALLINT NOT NULL,
    classesattended SMALLINT NOT NULL,
    PRIMARY KEY (studentid, subjectid, month, year)
);

-- a semester's academic calendar
CREATE TABLE tblacademiccalender (
    semesterid INT NOT NULL,
    startdate DATE NOT NULL,
    enddate DATE NOT NULL,
    instructiondescription VARCHAR(200) NOT NULL
);

-- holidays; holidaytype F is a full day off
CREATE TABLE tblholidays (
    doa DATE NOT NULL PRIMARY KEY,
    holidaytype CHAR(1) NOT NULL DEFAULT 'F',
    description VARCHAR(100) NULL
);

-- the electives each student takes
CREATE TABLE tblstudentelectives (
    studentid INT NOT NULL,
    subjectid SMALLINT NOT NULL,
    PRIMARY KEY (studentid, subjectid)
);

-- the weekly time table: who teaches a class's period on a day of the week (1 Sunday .. 7 Saturday); batchid 0 is the whole class
CREATE TABLE tbltimetable (
    cid INT NOT NULL,
    branchid INT NOT NULL,
    semesterid INT NOT NULL,
    sectionid SMALLINT NOT NULL,
    dayofweek TINYINT NOT NULL,
    periodno SMALLINT NOT NULL,
    subjectid SMALLINT NOT NULL,
    batchid SMALLINT NOT NULL DEFAULT 0,
    employeeid INT NOT NULL,
    PRIMARY KEY (cid, branchid, semesterid, sectionid, dayofweek, periodno, batchid)
);

-- periods a faculty member (substituteid) takes for another (employeeid; the leave request slno) on a date, and
-- their acceptance and approvals (Yes or No)
CREATE TABLE tblclassadjustments (
    slno INT NOT NULL DEFAULT 0,
    doa DATE NOT NULL,
    cid INT NOT NULL,
    branchid INT NOT NULL,
    semesterid INT NOT NULL,
    sectionid SMALLINT NOT NULL,
    periodno SMALLINT NOT NULL,
    subjectid SMALLINT NOT NULL,
    batchid SMALLINT NOT NULL DEFAULT 0,
    substituteid INT NOT NULL,
    employeeid INT NOT NULL DEFAULT 0,
    approvalbyfaculty VARCHAR(3) NULL,
    approvalbyhod VARCHAR(3) NULL,
    approvalbyprincipal VARCHAR(3) NULL
);

-- extra classes held
CREATE TABLE tblextraclasses (
    serialno INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    classon DATE NOT NULL,
    cid INT NOT NULL,
    branchid INT NOT NULL,
    semesterid INT NOT NULL,
    sectionid SMALLINT NOT NULL,
    subjectid SMALLINT NOT NULL,
    noofperiods SMALLINT NOT NULL,
    batchid SMALLINT NOT NULL DEFAULT 0,
    noofbatches SMALLINT NOT NULL DEFAULT 0
);

-- a subject's lesson plan for a section: its sessions, their units (chapters) and topics (parts), and when each is planned
CREATE TABLE tbllessonplan (
    subjectid SMALLINT NOT NULL,
    sectionid SMALLINT NOT NULL,
    sessionno TINYINT NOT NULL,
    unit VARCHAR(20) NOT NULL,
    topics VARCHAR(500) NOT NULL,
    employeeid INT NOT NULL,
    planneddate DATE NULL,
    PRIMARY KEY (subjectid, sectionid, sessionno)
);

-- the sessions of the plan a faculty member covered on a date
CREATE TABLE tblunitscovered (
    serialno INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    employeeid INT NOT NULL,
    subjectid SMALLINT NOT NULL,
    dateofteach DATE NOT NULL,
    unit VARCHAR(20) NOT NULL,
    noofperiods VARCHAR(5) NOT NULL,
    topics VARCHAR(500) NOT NULL,
    sectionid SMALLINT NOT NULL,
    remarks VARCHAR(100) NULL,
    sessionno TINYINT NOT NULL
);

-- a student's substitute for a regulation subject
CREATE TABLE tblsubstitutesubjects (
    studentid INT NOT NULL,
    semesterid SMALLINT NOT NULL,
    regulationsubject SMALLINT NOT NULL,
    substitutesubject SMALLINT NOT NULL,
    acadamicbatch SMALLINT NOT NULL
);

-- remarks on a student's attendance in a period
CREATE TABLE tblattendanceremarks (
    doa DATE NOT NULL,
    studentid INT NOT NULL,
    periodno SMALLINT NOT NULL,
    remarks VARCHAR(200) NOT NULL,
    PRIMARY KEY (doa, studentid, periodno)
);

-- fingerprint punches recorded for students
CREATE TABLE tblfingerprints (
    studentid INT NOT NULL,
    punchtime DATETIME NOT NULL,
    PRIMARY KEY (studentid, punchtime)
);

-- files uploaded from the offline tools: attendance, lesson plans or marks
CREATE TABLE tblofflinefiles (
    fileid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    reporttype VARCHAR(20) NOT NULL,
    filename VARCHAR(260) NOT NULL,
    content LONGBLOB NOT NULL,
    uploadedon DATETIME NOT NULL
);

-- each student's promotion from a semester: P promoted, D detained (detainedby gives why)
CREATE TABLE tblpromotions (
    studentid INT NOT NULL,
    semesterid INT NOT NULL,
    promotestatus CHAR(1) NOT NULL,
    detainedby CHAR(1) NULL,
    remarks VARCHAR(200) NULL,
    acadamicyear SMALLINT NOT NULL,
    PRIMARY KEY (studentid, semesterid)
);

-- the tables of the database, as SQL Server's Sysobjects lists them (xtype U)
CREATE VIEW Sysobjects AS
    SELECT CRC32(TABLE_NAME) AS Id, TABLE_NAME AS Name, 'U' AS xtype FROM information_schema.TABLES
    WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE';

CREATE TABLE tbldepartments (
    departmentid INT NOT NULL PRIMARY KEY,
    departmentname VARCHAR(100) NOT NULL
);

-- staff: stafftype T teaching, N non-teaching
CREATE TABLE tblemployees (
    employeeid INT NOT NULL PRIMARY KEY,
    employeename VARCHAR(100) NOT NULL,
    departmentid INT NOT NULL,
    designation VARCHAR(50) NULL,
    employeecode VARCHAR(20) NOT NULL,
    stafftype CHAR(1) NOT NULL DEFAULT 'T'
);

-- when a faculty member conducted a session of a subject's plan for a section, and its verification by the HOD
CREATE TABLE tblsessionsconducted (
    serialno INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    subjectid SMALLINT NOT NULL,
    sessionid TINYINT NOT NULL,
    sectionid SMALLINT NOT NULL,
    employeeid INT NOT NULL,
    conductedon DATE NOT NULL,
    verifiedbyhod BOOLEAN NULL,
    remarks VARCHAR(200) NULL
);

-- time tables of past academic years: a class section's time table (batch, in force from wef) and its periods
CREATE TABLE tbltimetables (
    selectionid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    academicyear SMALLINT NOT NULL,
    cid INT NOT NULL,
    branchid INT NOT NULL,
    semesterid INT NOT NULL,
    sectionid SMALLINT NOT NULL,
    batch VARCHAR(20) NOT NULL,
    wef DATE NULL
);

CREATE TABLE tbltimetableperiods (
    selectionid INT NOT NULL,
    dayid TINYINT NOT NULL,
    period SMALLINT NOT NULL,
    subjectid SMALLINT NOT NULL,
    employeeid INT NOT NULL,
    batchid SMALLINT NOT NULL DEFAULT 0
);

-- a course semester's internal examinations
CREATE TABLE tblinternalexams (
    examid INT NOT NULL PRIMARY KEY,
    examname VARCHAR(100) NOT NULL,
    courseid INT NOT NULL,
    semesterid INT NOT NULL
);

-- responsibilities given to a faculty member besides teaching
CREATE TABLE tbladditionalwork (
    employeeid INT NOT NULL,
    responsibility VARCHAR(200) NOT NULL,
    fromdate DATE NOT NULL,
    todate DATE NULL
);

-- conferences and workshops a faculty member attended (type I international, N national); the paper and
-- certificate files are kept in the conferences folder
CREATE TABLE tblfacultyconferences (
    serialno INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    employeeid INT NOT NULL,
    theme VARCHAR(200) NOT NULL,
    fromdate DATE NOT NULL,
    todate DATE NOT NULL,
    organizedby INT NOT NULL,
    organization VARCHAR(200) NOT NULL,
    venueid INT NOT NULL,
    venuename VARCHAR(200) NOT NULL,
    title VARCHAR(200) NOT NULL,
    conferencetype CHAR(1) NOT NULL,
    paperfile VARCHAR(200) NULL,
    certfile VARCHAR(200) NULL
);

-- research papers a faculty member published (type N national, I international)
CREATE TABLE tblresearchpapers (
    serialno INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    employeeid INT NOT NULL,
    papertitle VARCHAR(300) NOT NULL,
    journal VARCHAR(200) NOT NULL,
    indexfactor VARCHAR(50) NULL,
    doi DATE NULL,
    publicationdate DATE NULL,
    url VARCHAR(300) NULL,
    volume VARCHAR(50) NULL,
    typeofpaper CHAR(1) NOT NULL,
    filename VARCHAR(200) NULL
);

-- assignments a faculty member gives a subject's section (internaltype: which internal assessment it counts for)
CREATE TABLE tblassignments (
    assignmentid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    subjectid SMALLINT NOT NULL,
    sectionid SMALLINT NOT NULL,
    employeeid INT NOT NULL,
    title VARCHAR(200) NOT NULL,
    internaltype VARCHAR(50) NOT NULL,
    givenon DATE NOT NULL,
    duedate DATE NOT NULL,
    attachment VARCHAR(200) NULL
);

-- students' responses to assignments
CREATE TABLE tblassignmentresponses (
    assignmentid INT NOT NULL,
    rollno VARCHAR(20) NOT NULL,
    filename VARCHAR(200) NULL,
    remarks VARCHAR(500) NULL,
    submittedon DATETIME NOT NULL,
    PRIMARY KEY (assignmentid, rollno)
);

CREATE TABLE tblleavetypes (
    leavetypeid INT NOT NULL PRIMARY KEY,
    leavetype VARCHAR(50) NOT NULL
);

-- leave requests: status P pending, A approved, D declined, C cancelled
CREATE TABLE tblleaverequests (
    slno INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    employeeid INT NOT NULL,
    leavetypeid INT NOT NULL,
    fromdate DATE NOT NULL,
    todate DATE NOT NULL,
    noofdays DECIMAL(4,1) NOT NULL,
    reason VARCHAR(300) NOT NULL,
    status CHAR(1) NOT NULL DEFAULT 'P',
    appliedon DATE NOT NULL
);

-- files attached to leave records (category: what the record is; leaveid: the record; htnoorempid: whose it is);
-- the files are kept in the LeaveAttachments folder
CREATE TABLE leave_attachments (
    attachmentid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    category VARCHAR(50) NOT NULL,
    leaveid VARCHAR(20) NOT NULL,
    htnoorempid VARCHAR(50) NOT NULL,
    File VARCHAR(200) NOT NULL,
    Size INT NOT NULL
);

-- the students a faculty member counsels, and their comments (the staff's query, the student's response)
CREATE TABLE tblcounsellingstudents (
    employeeid INT NOT NULL,
    studentid INT NOT NULL,
    PRIMARY KEY (employeeid, studentid)
);

CREATE TABLE tblcounsellingcomments (
    slno INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    staffid INT NOT NULL,
    studentid INT NOT NULL,
    staffcomments VARCHAR(500) NOT NULL,
    stdcomments VARCHAR(500) NULL,
    staffcomdate DATE NOT NULL
);

-- transfer certificates: applied for, the date of leaving, the TC's date, and when it was handed over
CREATE TABLE tbltcdetails (
    studentid INT NOT NULL PRIMARY KEY,
    appfortcdate DATE NOT NULL,
    dateofleaving DATE NOT NULL,
    tcdate DATE NOT NULL,
    issuedon DATE NULL
);

-- a student's personal record for certificates: surname, father, birth date, address, the year joined (joinedbatch),
-- and the hostel's (room, warden's star, narration); recordtype names the state of the record (RecordType);
-- administrator, companyname and companyplace address a study certificate to the parent's employer
CREATE TABLE tblstudentdetails (
    studentid INT NOT NULL PRIMARY KEY,
    lastname VARCHAR(50) NOT NULL,
    gender CHAR(1) NOT NULL DEFAULT 'M',
    fathername VARCHAR(100) NOT NULL,
    dob DATE NOT NULL,
    address VARCHAR(200) NOT NULL DEFAULT '',
    admissionno VARCHAR(20) NOT NULL DEFAULT '',
    joinedbatch INT NOT NULL,
    leftthecollege TINYINT(1) NOT NULL DEFAULT 0,
    recordtype VARCHAR(30) NOT NULL DEFAULT 'Reported',
    roomno VARCHAR(20) NULL,
    cgpa DECIMAL(4,2) NULL,
    wardenstarred TINYINT NOT NULL DEFAULT 0,
    narration VARCHAR(200) NULL,
    administrator VARCHAR(100) NULL,
    companyname VARCHAR(100) NULL,
    companyplace VARCHAR(100) NULL
);

-- a course's length in years
CREATE TABLE tblcoursedurations (
    courseid INT NOT NULL PRIMARY KEY,
    noofyears SMALLINT NOT NULL
);

-- a student's result in each exam
CREATE TABLE tblexamresults (
    studentid INT NOT NULL,
    examname VARCHAR(50) NOT NULL,
    examdate DATE NOT NULL,
    maxmarks SMALLINT NOT NULL,
    minmarks SMALLINT NOT NULL,
    marks SMALLINT NOT NULL,
    credits DECIMAL(5,1) NOT NULL DEFAULT 0,
    result VARCHAR(10) NOT NULL,
    class VARCHAR(30) NOT NULL,
    PRIMARY KEY (studentid, examname)
);

-- the fees a student paid in an academic year (as 2026-2027)
CREATE TABLE tblstudentfees (
    studentid INT NOT NULL,
    academicyear VARCHAR(9) NOT NULL,
    feename VARCHAR(50) NOT NULL,
    paidamount DECIMAL(10,2) NOT NULL,
    PRIMARY KEY (studentid, academicyear, feename)
);

-- the next serial number of each type of certificate
CREATE TABLE tblcertificateserials (
    certificatetype VARCHAR(2) NOT NULL PRIMARY KEY,
    serialno INT NOT NULL
);

-- the certificates issued to students, and by whom
CREATE TABLE tblissuedcertificates (
    slno INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    studentid INT NOT NULL,
    certificatetype VARCHAR(2) NOT NULL,
    issuedon DATETIME NOT NULL,
    issuedby SMALLINT NOT NULL
);

-- the study certificates saved: the period studied, the semesters, the order of the report (P progress, O performance),
-- the purpose, and whether the student is released; serialno is the certificate's number
CREATE TABLE tblstudycertificates (
    serialno INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    studentid INT NOT NULL,
    fromdate DATE NOT NULL,
    toyear DATE NOT NULL,
    currentsem VARCHAR(10) NOT NULL,
    tosem VARCHAR(10) NOT NULL,
    reportorder CHAR(1) NOT NULL,
    additional TINYINT NOT NULL DEFAULT 0,
    cgpagrade VARCHAR(50) NOT NULL DEFAULT '',
    discontinuedate DATE NULL,
    released TINYINT NOT NULL DEFAULT 0,
    issuedon DATE NOT NULL
);

-- the pages each user opened from the menu, and when
CREATE TABLE tblmenuhistory (
    slno INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    userid VARCHAR(20) NOT NULL,
    menutitle VARCHAR(100) NOT NULL,
    openedon DATETIME NOT NULL
);

-- specializations (the areas of electives), the programmes (branches) each is offered in, and the elective subjects of each
CREATE TABLE tblspecializations (
    serialno INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    specialization VARCHAR(100) NOT NULL
);

CREATE TABLE tblbranchspecializations (
    branchid INT NOT NULL,
    serialno INT NOT NULL,
    PRIMARY KEY (branchid, serialno)
);

CREATE TABLE tblspecializationsubjects (
    serialno INT NOT NULL,
    subjectid SMALLINT NOT NULL,
    PRIMARY KEY (serialno, subjectid)
);

-- a student's marks in an internal exam's subject; a negative mark: absent
CREATE TABLE tblexammarks (
    examid INT NOT NULL,
    studentid INT NOT NULL,
    subjectid SMALLINT NOT NULL,
    marks SMALLINT NULL,
    PRIMARY KEY (examid, studentid, subjectid)
);

-- the legacy department list (bid: department id, or ALL; dept E: engineering)
CREATE TABLE branch (
    bid VARCHAR(10) NOT NULL PRIMARY KEY,
    bname VARCHAR(100) NOT NULL,
    dept CHAR(1) NOT NULL DEFAULT 'E'
);

-- faculty members' projects and the reviews of their progress
CREATE TABLE tblprojects (
    projectid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    employeeid INT NOT NULL,
    projectname VARCHAR(200) NOT NULL,
    startedon DATE NOT NULL
);

CREATE TABLE tblprojectreviews (
    projectid INT NOT NULL,
    dor DATE NOT NULL,
    percentagecompletion SMALLINT NOT NULL,
    remarks VARCHAR(300) NULL,
    PRIMARY KEY (projectid, dor)
);

-- past students' projects; an abstract is kept as ProjectAbstracts/abstract_<projectid><abstractfileext>
CREATE TABLE tblstudentprojects (
    projectid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    projectname VARCHAR(200) NOT NULL,
    batch VARCHAR(10) NOT NULL,
    abstractfileext VARCHAR(10) NULL
);

-- feedback categories, their questions, and the feedback forms past students filled (a rating of 1 to 5 a question)
CREATE TABLE feedback_category (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    cat VARCHAR(100) NOT NULL,
    active TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE tblfeedbackquestions (
    questionid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    categoryid INT NOT NULL,
    question VARCHAR(300) NOT NULL,
    activestatus TINYINT(1) NOT NULL DEFAULT 1
);

CREATE TABLE tblalumnifeedback (
    feedbackid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    studentid INT NOT NULL,
    courseid INT NOT NULL,
    branchid INT NOT NULL,
    batch INT NOT NULL,
    semester SMALLINT NOT NULL,
    sectionid SMALLINT NOT NULL,
    termid SMALLINT NOT NULL
);

CREATE TABLE tblalumnifeedbackanswers (
    feedbackid INT NOT NULL,
    questionid INT NOT NULL,
    rating SMALLINT NOT NULL,
    PRIMARY KEY (feedbackid, questionid)
);

-- the points students gave each activity in an exam phase
CREATE TABLE tblactivityfeedback (
    phase SMALLINT NOT NULL,
    activity VARCHAR(100) NOT NULL,
    studentid INT NOT NULL,
    points SMALLINT NOT NULL,
    PRIMARY KEY (phase, activity, studentid)
);

-- teaching resources uploaded for a class, kept as resources/<title>_<resourceid><filename>; filename is the extension
CREATE TABLE tblresourcetypes (
    resourcetypeid INT NOT NULL PRIMARY KEY,
    resourcetype VARCHAR(50) NOT NULL
);

CREATE TABLE tblresources (
    resourceid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    resourcetitle VARCHAR(100) NOT NULL,
    resourcetypeid INT NOT NULL,
    courseid INT NOT NULL,
    branchid INT NOT NULL,
    semesterid INT NOT NULL,
    filename VARCHAR(10) NOT NULL,
    uploadedby INT NOT NULL,
    uploadedon DATE NOT NULL
);
