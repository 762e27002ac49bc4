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
