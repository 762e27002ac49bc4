using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;


namespace NsCAPDAL
{
    /// <summary>
    /// Data access for administration and attendance data
    /// </summary>
    public class CAPAdminDAL
    {
        #region Private variables

        private string _dbConnectionString;
        private bool _isDepartment;
        
        #endregion


        #region Class Properties

        private string DbConnectionString
        {
            get
            {
                if (_dbConnectionString == null)
                    throw (new Exception("Database conection string not set."));
                return _dbConnectionString;
            }
            set
            {
                if (value == null)
                    throw (new Exception("Database conection string cannot be empty."));
                _dbConnectionString = value;
            }
        }
        #endregion


        #region Constructor and Destructor

        /// <summary>
        /// Default empty constructor
        /// </summary>
        public CAPAdminDAL()
        {
            DbConnectionString = Settings.database.ConnectionString;
        }

        #endregion



        #region Attendance Offline





        public DataSet GetDailyAttendance(int courseId, int branchId, int semesterId, string fromdate, string todate, ref string chrError)
        {
            DataSet ds = new DataSet();
            SqlConnection sqlCon = null;
            try
            {
                sqlCon = new SqlConnection(DbConnectionString);
                SqlParameter[] SqlParm = new SqlParameter[7];
                SqlParm[0] = new SqlParameter("@courseid", SqlDbType.Int);
                SqlParm[0].Value = courseId;
                SqlParm[1] = new SqlParameter("@branchid", SqlDbType.Int);
                SqlParm[1].Value = branchId;
                SqlParm[2] = new SqlParameter("@semesterid", SqlDbType.Int);
                SqlParm[2].Value = semesterId;
                SqlParm[3] = new SqlParameter("@fromdate", SqlDbType.VarChar, 50);
                SqlParm[3].Value = fromdate;
                SqlParm[4] = new SqlParameter("@todate", SqlDbType.VarChar, 50);
                SqlParm[4].Value = todate;

                SqlParm[5] = new SqlParameter("@chrErrMsg", SqlDbType.VarChar, 1000);
                SqlParm[5].Direction = ParameterDirection.Output;
                SqlParm[5].Value = chrError;

                SqlParm[6] = new SqlParameter("@ret_val", SqlDbType.Int);
                SqlParm[6].Direction = ParameterDirection.ReturnValue;
                SqlParm[6].Value = 0;

                DataSet dsAttendance = SqlHelper.ExecuteDataset(sqlCon, CommandType.StoredProcedure, "co_getdailyattendence", SqlParm);

                chrError = SqlParm[5].Value.ToString();

                if (dsAttendance.Tables.Count >= 6)
                {
                    ds = dsAttendance;
                }
            }
            catch (Exception exc)
            {
                throw (exc);
            }
            finally
            {
                if (sqlCon != null)
                    sqlCon.Close();
            }
            return ds;
        }



        public DataSet GetBranchesAndSemestersByCourseId(int courseid)
        {
            return FillDataSet("co_getSemestersAndBranches @ret_val OUTPUT,@courseid", CommandType.Text, courseid);

        }

        /// <summary>
        /// Gets the sections of a class
        /// </summary>
        public DataSet GetSections(int courseId, int branchId, int semesterId)
        {
            SqlConnection sqlCon = null;
            try
            {
                sqlCon = new SqlConnection(DbConnectionString);
                SqlParameter[] SqlParm = new SqlParameter[3];
                SqlParm[0] = new SqlParameter("@courseid", SqlDbType.Int);
                SqlParm[0].Value = courseId;
                SqlParm[1] = new SqlParameter("@branchid", SqlDbType.Int);
                SqlParm[1].Value = branchId;
                SqlParm[2] = new SqlParameter("@semesterid", SqlDbType.Int);
                SqlParm[2].Value = semesterId;
                return SqlHelper.ExecuteDataset(sqlCon, CommandType.StoredProcedure, "co_getsections", SqlParm);
            }
            finally
            {
                if (sqlCon != null)
                    sqlCon.Close();
            }
        }

        /// <summary>
        /// Gets a class's attendance over a date range: the students with the classes they attended a subject, and the classes held
        /// </summary>
        public DataSet GetAllStudentsAttendance(int courseId, int branchId, int semesterId, int sectionId, string fromDate, string toDate, string courseName, string branchCode)
        {
            SqlConnection sqlCon = null;
            try
            {
                sqlCon = new SqlConnection(DbConnectionString);
                SqlParameter[] SqlParm = new SqlParameter[8];
                SqlParm[0] = new SqlParameter("@courseid", SqlDbType.Int);
                SqlParm[0].Value = courseId;
                SqlParm[1] = new SqlParameter("@branchid", SqlDbType.Int);
                SqlParm[1].Value = branchId;
                SqlParm[2] = new SqlParameter("@semesterid", SqlDbType.Int);
                SqlParm[2].Value = semesterId;
                SqlParm[3] = new SqlParameter("@sectionid", SqlDbType.SmallInt);
                SqlParm[3].Value = sectionId;
                SqlParm[4] = new SqlParameter("@fromdate", SqlDbType.VarChar, 50);
                SqlParm[4].Value = fromDate;
                SqlParm[5] = new SqlParameter("@todate", SqlDbType.VarChar, 50);
                SqlParm[5].Value = toDate;
                SqlParm[6] = new SqlParameter("@coursename", SqlDbType.VarChar, 100);
                SqlParm[6].Value = courseName;
                SqlParm[7] = new SqlParameter("@branchcode", SqlDbType.VarChar, 20);
                SqlParm[7].Value = branchCode;
                return SqlHelper.ExecuteDataset(sqlCon, CommandType.StoredProcedure, "co_getallstudentsattendance", SqlParm);
            }
            finally
            {
                if (sqlCon != null)
                    sqlCon.Close();
            }
        }

        /// <summary>
        /// Gets one student's attendance a day over a date range; null for an unknown roll number
        /// </summary>
        public DataTable GetStudentAttendance(string rollno, string fromDate, string toDate, out string studentName, out string course, out string semester, out string branch)
        {
            SqlConnection sqlCon = null;
            try
            {
                sqlCon = new SqlConnection(DbConnectionString);
                SqlParameter[] SqlParm = new SqlParameter[7];
                SqlParm[0] = new SqlParameter("@rollno", SqlDbType.VarChar, 20);
                SqlParm[0].Value = rollno;
                SqlParm[1] = new SqlParameter("@fromdate", SqlDbType.VarChar, 50);
                SqlParm[1].Value = fromDate;
                SqlParm[2] = new SqlParameter("@todate", SqlDbType.VarChar, 50);
                SqlParm[2].Value = toDate;
                SqlParm[3] = new SqlParameter("@studentname", SqlDbType.VarChar, 100);
                SqlParm[3].Direction = ParameterDirection.Output;
                SqlParm[4] = new SqlParameter("@course", SqlDbType.VarChar, 100);
                SqlParm[4].Direction = ParameterDirection.Output;
                SqlParm[5] = new SqlParameter("@semester", SqlDbType.VarChar, 50);
                SqlParm[5].Direction = ParameterDirection.Output;
                SqlParm[6] = new SqlParameter("@branch", SqlDbType.VarChar, 100);
                SqlParm[6].Direction = ParameterDirection.Output;
                DataSet ds = SqlHelper.ExecuteDataset(sqlCon, CommandType.StoredProcedure, "co_getstudentattendance", SqlParm);
                studentName = SqlParm[3].Value.ToString();
                course = SqlParm[4].Value.ToString();
                semester = SqlParm[5].Value.ToString();
                branch = SqlParm[6].Value.ToString();
                return ds.Tables.Count > 0 ? ds.Tables[0] : null;
            }
            finally
            {
                if (sqlCon != null)
                    sqlCon.Close();
            }
        }

        /// <summary>
        /// Recounts a class's monthly attendance; returns the outcome
        /// </summary>
        public string RecalculateMonthlyAttendance(int courseId, int branchId, int semesterId, int section, string month, int year)
        {
            SqlConnection sqlCon = null;
            try
            {
                sqlCon = new SqlConnection(DbConnectionString);
                SqlParameter[] SqlParm = new SqlParameter[6];
                SqlParm[0] = new SqlParameter("@courseid", SqlDbType.Int);
                SqlParm[0].Value = courseId;
                SqlParm[1] = new SqlParameter("@branchid", SqlDbType.Int);
                SqlParm[1].Value = branchId;
                SqlParm[2] = new SqlParameter("@semesterid", SqlDbType.Int);
                SqlParm[2].Value = semesterId;
                SqlParm[3] = new SqlParameter("@sectionid", SqlDbType.SmallInt);
                SqlParm[3].Value = section;
                SqlParm[4] = new SqlParameter("@month", SqlDbType.VarChar, 2);
                SqlParm[4].Value = month;
                SqlParm[5] = new SqlParameter("@year", SqlDbType.Int);
                SqlParm[5].Value = year;
                DataSet ds = SqlHelper.ExecuteDataset(sqlCon, CommandType.StoredProcedure, "co_recalculatemonthlyattendance", SqlParm);
                return ds.Tables[0].Rows[0][0].ToString();
            }
            finally
            {
                if (sqlCon != null)
                    sqlCon.Close();
            }
        }

        /// <summary>
        /// Gets a course's semesters (all for -1) and their academic calendars
        /// </summary>
        public DataSet GetAcademicCalender(int courseId, int semesterId)
        {
            return FillDataSet("co_getacademiccalender @courseid,@semesterid", CommandType.Text, courseId, semesterId);
        }

        /// <summary>
        /// Gets the academic calendar of the semester a student is in
        /// </summary>
        public DataSet GetStudentAcademicCalender(string rollNo)
        {
            return FillDataSet("co_getstudentacademiccalender @rollno", CommandType.Text, rollNo);
        }

        /// <summary>
        /// Gets a student's semester attendance day by day; message tells why when there is none
        /// </summary>
        public DataSet GetStudentDaywiseAttendance(string rollno, out string message)
        {
            SqlConnection sqlCon = null;
            try
            {
                sqlCon = new SqlConnection(DbConnectionString);
                SqlParameter[] SqlParm = new SqlParameter[2];
                SqlParm[0] = new SqlParameter("@rollno", SqlDbType.VarChar, 20);
                SqlParm[0].Value = rollno;
                SqlParm[1] = new SqlParameter("@message", SqlDbType.VarChar, 200);
                SqlParm[1].Direction = ParameterDirection.Output;
                DataSet ds = SqlHelper.ExecuteDataset(sqlCon, CommandType.StoredProcedure, "co_getstudentdaywiseattendance", SqlParm);
                message = SqlParm[1].Value.ToString();
                return ds;
            }
            finally
            {
                if (sqlCon != null)
                    sqlCon.Close();
            }
        }

        /// <summary>
        /// Gets the subjects of a class
        /// </summary>
        public DataSet GetSubjects(int courseId, int branchId, int semesterId)
        {
            return FillDataSet("co_getsubjects @courseid,@branchid,@semesterid", CommandType.Text, courseId, branchId, semesterId);
        }

        /// <summary>
        /// Gets the dates a subject was held on and the periods it was held in
        /// </summary>
        public DataSet GetSubjectClassesHeld(int courseId, int branchId, int semesterId, int subjectId)
        {
            return FillDataSet("co_getsubjectclassesheld @courseid,@branchid,@semesterid,@subjectid", CommandType.Text, courseId, branchId, semesterId, subjectId);
        }

        /// <summary>
        /// Gets the students present or absent in a subject's classes on a date (all its periods for period 0)
        /// </summary>
        public DataTable GetClassWiseAttendance(int courseId, int branchId, int semesterId, int subjectId, string doa, int periodNo)
        {
            return FillDataSet("co_getclasswiseattendance @courseid,@branchid,@semesterid,@subjectid,@doa,@periodno", CommandType.Text, courseId, branchId, semesterId, subjectId, doa, periodNo).Tables[0];
        }

        /// <summary>
        /// Gets the students' classes held and attended in a subject in a month
        /// </summary>
        public DataTable GetSubjectAttendance(int courseId, int branchId, int semesterId, int subjectId, int month, int year)
        {
            return FillDataSet("co_getsubjectattendance @courseid,@branchid,@semesterid,@subjectid,@month,@year", CommandType.Text, courseId, branchId, semesterId, subjectId, month, year).Tables[0];
        }

        /// <summary>
        /// Gets the students of a course and branch whose attendance is below the percentage
        /// </summary>
        public DataTable GetAttendanceShortage(int courseId, int branchId, int percentage)
        {
            return FillDataSet("co_getattendanceshortage @courseid,@branchid,@percentage", CommandType.Text, courseId, branchId, percentage).Tables[0];
        }

        /// <summary>
        /// Gets a class's day as the faculty member marks its attendance: the periods they teach, the students,
        /// the absentees saved, the periods held, extra classes, lesson plans, electives and substitute subjects
        /// </summary>
        public DataSet ShowFacultySubjectsOnDay(int branchId, int semesterId, int section, string doa, int userid, out string strMessage, out string strVirtualId)
        {
            return FacultyClassDay("co_showfacultysubjectsonday", branchId, semesterId, section, doa, userid, out strMessage, out strVirtualId);
        }

        /// <summary>
        /// Gets a class's day as ShowFacultySubjectsOnDay does, for the periods the faculty member substitutes for
        /// </summary>
        public DataSet ShowFacultySubstituteSubjectsOnDay(int branchId, int semesterId, int section, string doa, int userid, out string strMessage, out string strVirtualId)
        {
            return FacultyClassDay("co_showfacultysubstitutesubjectsonday", branchId, semesterId, section, doa, userid, out strMessage, out strVirtualId);
        }

        private DataSet FacultyClassDay(string procedure, int branchId, int semesterId, int section, string doa, int userid, out string strMessage, out string strVirtualId)
        {
            SqlConnection sqlCon = null;
            try
            {
                sqlCon = new SqlConnection(DbConnectionString);
                SqlParameter[] SqlParm = new SqlParameter[7];
                SqlParm[0] = new SqlParameter("@branchid", SqlDbType.Int);
                SqlParm[0].Value = branchId;
                SqlParm[1] = new SqlParameter("@semesterid", SqlDbType.Int);
                SqlParm[1].Value = semesterId;
                SqlParm[2] = new SqlParameter("@section", SqlDbType.SmallInt);
                SqlParm[2].Value = section;
                SqlParm[3] = new SqlParameter("@doa", SqlDbType.VarChar, 50);
                SqlParm[3].Value = doa;
                SqlParm[4] = new SqlParameter("@userid", SqlDbType.Int);
                SqlParm[4].Value = userid;
                SqlParm[5] = new SqlParameter("@strMessage", SqlDbType.VarChar, 200);
                SqlParm[5].Direction = ParameterDirection.Output;
                SqlParm[6] = new SqlParameter("@strVirtualId", SqlDbType.VarChar, 50);
                SqlParm[6].Direction = ParameterDirection.Output;
                DataSet ds = SqlHelper.ExecuteDataset(sqlCon, CommandType.StoredProcedure, procedure, SqlParm);
                strMessage = SqlParm[5].Value.ToString();
                strVirtualId = SqlParm[6].Value.ToString();
                return ds;
            }
            finally
            {
                if (sqlCon != null)
                    sqlCon.Close();
            }
        }

        /// <summary>
        /// Saves the periods marked (for the class that tableName names), their absentees and the sessions of
        /// the plan covered, a row at a time, in one transaction
        /// </summary>
        public string SaveAttendance(DataTable dtSubject, DataTable dtAbsentees, string tableName, string remarks, DataTable dtPlan, string mode, int userId)
        {
            using (SqlConnection myconnection = new SqlConnection(DbConnectionString))
            {
                myconnection.Open();
                SqlTransaction transaction = myconnection.BeginTransaction();
                try
                {
                    foreach (DataRow dr in dtSubject.Rows)
                    {
                        SqlCommand mycommand = new SqlCommand("co_saveattendanceperiod", myconnection, transaction);
                        mycommand.CommandType = CommandType.StoredProcedure;
                        mycommand.Parameters.Add("@tablename", SqlDbType.VarChar, 100).Value = tableName;
                        mycommand.Parameters.Add("@doattendance", SqlDbType.Date).Value = dr["DOAttendance"];
                        mycommand.Parameters.Add("@periodno", SqlDbType.SmallInt).Value = dr["PeriodNo"];
                        mycommand.Parameters.Add("@subjectid", SqlDbType.SmallInt).Value = dr["SubjectId"];
                        mycommand.Parameters.Add("@batchid", SqlDbType.SmallInt).Value = dr["BatchId"];
                        mycommand.Parameters.Add("@noofperiods", SqlDbType.SmallInt).Value = dr["NoOfPeriods"];
                        mycommand.ExecuteNonQuery();
                    }
                    foreach (DataRow dr in dtAbsentees.Rows)
                    {
                        SqlCommand mycommand = new SqlCommand("co_saveabsentee", myconnection, transaction);
                        mycommand.CommandType = CommandType.StoredProcedure;
                        mycommand.Parameters.Add("@doattendance", SqlDbType.Date).Value = dr["DOAttendance"];
                        mycommand.Parameters.Add("@periodno", SqlDbType.SmallInt).Value = dr["PeriodNo"];
                        mycommand.Parameters.Add("@subjectid", SqlDbType.SmallInt).Value = dr["SubjectId"];
                        mycommand.Parameters.Add("@studentid", SqlDbType.Int).Value = dr["StudentId"];
                        mycommand.Parameters.Add("@userid", SqlDbType.Int).Value = userId;
                        mycommand.ExecuteNonQuery();
                    }
                    foreach (DataRow dr in dtPlan.Rows)
                    {
                        SqlCommand mycommand = new SqlCommand("co_saveunitscovered", myconnection, transaction);
                        mycommand.CommandType = CommandType.StoredProcedure;
                        mycommand.Parameters.Add("@serialno", SqlDbType.Int).Value = dr["SerialNo"];
                        mycommand.Parameters.Add("@employeeid", SqlDbType.Int).Value = dr["EmployeeId"];
                        mycommand.Parameters.Add("@subjectid", SqlDbType.SmallInt).Value = dr["SubjectId"];
                        mycommand.Parameters.Add("@dateofteach", SqlDbType.Date).Value = dr["DateOfTeach"];
                        mycommand.Parameters.Add("@unit", SqlDbType.VarChar, 20).Value = dr["Unit"];
                        mycommand.Parameters.Add("@noofperiods", SqlDbType.VarChar, 5).Value = dr["NoOfPeriods"];
                        mycommand.Parameters.Add("@topics", SqlDbType.VarChar, 500).Value = dr["Topics"];
                        mycommand.Parameters.Add("@sectionid", SqlDbType.SmallInt).Value = dr["SectionId"];
                        mycommand.Parameters.Add("@remarks", SqlDbType.VarChar, 100).Value = dr["Remarks"];
                        mycommand.Parameters.Add("@sessionno", SqlDbType.TinyInt).Value = dr["sessionno"];
                        mycommand.ExecuteNonQuery();
                    }
                    transaction.Commit();
                    return "Attendance saved successfully";
                }
                catch (SqlException ex)
                {
                    transaction.Rollback();
                    return ex.Message;
                }
            }
        }

        /// <summary>
        /// Gets the subjects of a semester a faculty member teaches
        /// </summary>
        public DataSet GetFacultySubjects(int userId, int semesterId)
        {
            return FillDataSet("co_getfacultysubjects @userid,@semesterid", CommandType.Text, userId, semesterId);
        }

        /// <summary>
        /// Gets the periods of a branch's time table
        /// </summary>
        public DataSet GetPeriods(int branchId)
        {
            return FillDataSet("co_getperiods @branchid", CommandType.Text, branchId);
        }

        /// <summary>
        /// Gets a day's strength of each class of a section (all for 0): students, absent, present
        /// </summary>
        public DataTable GetStrength(DateTime day, int sectionId)
        {
            return FillDataSet("co_getstrength @doa,@sectionid", CommandType.Text, day.Date, sectionId).Tables[0];
        }

        /// <summary>
        /// Gets the days of a month on which a subject's class and section gave fingerprints
        /// </summary>
        public DataTable GetFingerprintDays(int year, int month, int sectionId, int subjectId)
        {
            return FillDataSet("co_getfingerprintdays @year,@month,@sectionid,@subjectid", CommandType.Text, year, month, sectionId, subjectId).Tables[0];
        }

        /// <summary>
        /// Records a subject's period of a day from the fingerprints; returns the outcome
        /// </summary>
        public string SyncFingerprintAttendance(DateTime doa, int sectionId, int subjectId, int periodNo)
        {
            return FillDataSet("co_syncfingerprintattendance @doa,@sectionid,@subjectid,@periodno", CommandType.Text, doa, sectionId, subjectId, periodNo).Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// Gets a subject's class and section with their attendance and remarks in a period, and the day's unplanned periods
        /// </summary>
        public DataSet GetPeriodAttendance(DateTime doa, int subjectId, int sectionId, int periodNo)
        {
            return FillDataSet("co_getperiodattendance @doa,@subjectid,@sectionid,@periodno", CommandType.Text, doa, subjectId, sectionId, periodNo);
        }

        /// <summary>
        /// Saves a student's attendance (P or A) and remarks in a period
        /// </summary>
        public void SavePeriodAttendance(DateTime doa, int periodNo, int subjectId, int sectionId, int studentId, string status, string remarks)
        {
            FillDataSet("co_saveperiodattendance @doa,@periodno,@subjectid,@sectionid,@studentid,@status,@remarks", CommandType.Text, doa, periodNo, subjectId, sectionId, studentId, status, remarks);
        }

        /// <summary>
        /// Gets a subject's class and section with the classes held and attended in a month
        /// </summary>
        public DataTable GetSubjectMonthAttendance(int subjectId, int sectionId, int month, int year)
        {
            return FillDataSet("co_getsubjectmonthattendance @subjectid,@sectionid,@month,@year", CommandType.Text, subjectId, sectionId, month, year).Tables[0];
        }

        /// <summary>
        /// Records an extra class (serial number 0) or changes one; returns the outcome
        /// </summary>
        public string SaveExtraClassWork(int serialNo, string classOn, int sectionId, int subjectId, int noOfPeriods, int batchId, int noOfBatches)
        {
            return FillDataSet("co_saveextraclasswork @serialno,@classon,@sectionid,@subjectid,@noofperiods,@batchid,@noofbatches", CommandType.Text,
                serialNo, classOn, sectionId, subjectId, noOfPeriods, batchId, noOfBatches).Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// Gets a class's extra classes on a date (dd/MM/yyyy)
        /// </summary>
        public DataTable GetExtraClassWorks(int courseId, int branchId, int semesterId, int section, string classOn)
        {
            return FillDataSet("co_getextraclassworks @courseid,@branchid,@semesterid,@sectionid,@classon", CommandType.Text, courseId, branchId, semesterId, section, classOn).Tables[0];
        }

        public string DeleteExtraClassWork(int serialNo)
        {
            return FillDataSet("co_deleteextraclasswork @serialno", CommandType.Text, serialNo).Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// Gets all extra classes held on a date (dd/MM/yyyy)
        /// </summary>
        public DataTable GetExtraClassWorkReport(string classesOn)
        {
            return FillDataSet("co_getextraclassworkreport @classeson", CommandType.Text, classesOn).Tables[0];
        }

        /// <summary>
        /// Gets the lab batches of a class's section
        /// </summary>
        public DataSet GetBatches(int courseId, int branchId, int semesterId, int section)
        {
            return FillDataSet("co_getbatches @courseid,@branchid,@semesterid,@sectionid", CommandType.Text, courseId, branchId, semesterId, section);
        }

        /// <summary>
        /// Gets a class's subjects (regulation SS for substitutes), its detained students and their saved substitutes
        /// </summary>
        public DataSet GetStudentsForSubjectSubstitute(int courseid, int branchid, int semesterid)
        {
            return FillDataSet("co_getstudentsforsubjectsubstitute @courseid,@branchid,@semesterid", CommandType.Text, courseid, branchid, semesterid);
        }

        /// <summary>
        /// Runs the given delete and saves the students' substitute subjects a row at a time
        /// </summary>
        public string SaveStudentsSubstituteSubjects(string deleteQuery, DataTable dtSubstitutes)
        {
            using (SqlConnection myconnection = new SqlConnection(DbConnectionString))
            {
                myconnection.Open();
                SqlTransaction transaction = myconnection.BeginTransaction();
                try
                {
                    new SqlCommand(deleteQuery, myconnection, transaction).ExecuteNonQuery();
                    foreach (DataRow dr in dtSubstitutes.Rows)
                    {
                        SqlCommand mycommand = new SqlCommand("co_savesubstitutesubject", myconnection, transaction);
                        mycommand.CommandType = CommandType.StoredProcedure;
                        mycommand.Parameters.Add("@studentid", SqlDbType.Int).Value = dr["studentid"];
                        mycommand.Parameters.Add("@semesterid", SqlDbType.SmallInt).Value = dr["semesterid"];
                        mycommand.Parameters.Add("@regulationsubject", SqlDbType.SmallInt).Value = dr["regulationsubject"];
                        mycommand.Parameters.Add("@substitutesubject", SqlDbType.SmallInt).Value = dr["substitutesubject"];
                        mycommand.Parameters.Add("@acadamicbatch", SqlDbType.SmallInt).Value = dr["acadamicbatch"];
                        mycommand.ExecuteNonQuery();
                    }
                    transaction.Commit();
                    return "Substitute subjects saved successfully";
                }
                catch (SqlException ex)
                {
                    transaction.Rollback();
                    return ex.Message;
                }
            }
        }

        /// <summary>
        /// Gets a course's semesters with the academic year each was studied in (accyear)
        /// </summary>
        public DataTable getSemesters(int courseId)
        {
            return FillDataSet("co_getsemesters @courseid", CommandType.Text, courseId).Tables[0];
        }

        /// <summary>
        /// Gets a class's students with their promotion status
        /// </summary>
        public DataTable GetStudentsForPromotions(int CourseId, int BranchId, int SemesterId, int Section)
        {
            return FillDataSet("co_getstudentsforpromotions @courseid,@branchid,@semesterid,@section", CommandType.Text, CourseId, BranchId, SemesterId, Section).Tables[0];
        }

        /// <summary>
        /// First pass: the table the class's attendance summary is kept in and its number of sections (or why it
        /// can not be promoted, such as students of the section already in the next semester when isCheckForStudents). Second pass:
        /// promotes each student (DetainedBy P) or detains them. "" when done.
        /// </summary>
        public string StudentsPromotion(int CourseId, int SemesterId, int BranchId, int Section, DataTable dtStudents, bool isCheck,
            ref string previousAttendanceTable, ref int noOfSections, bool isCheckForStudents, int acadamicYear)
        {
            using (SqlConnection myconnection = new SqlConnection(DbConnectionString))
            {
                myconnection.Open();
                if (isCheck)
                {
                    SqlCommand check = new SqlCommand("co_checkpromotion", myconnection);
                    check.CommandType = CommandType.StoredProcedure;
                    check.Parameters.Add("@courseid", SqlDbType.Int).Value = CourseId;
                    check.Parameters.Add("@semesterid", SqlDbType.Int).Value = SemesterId;
                    check.Parameters.Add("@branchid", SqlDbType.Int).Value = BranchId;
                    check.Parameters.Add("@section", SqlDbType.SmallInt).Value = Section;
                    check.Parameters.Add("@checkforstudents", SqlDbType.Bit).Value = isCheckForStudents;
                    check.Parameters.Add("@previousattendancetable", SqlDbType.VarChar, 100).Direction = ParameterDirection.Output;
                    check.Parameters.Add("@noofsections", SqlDbType.Int).Direction = ParameterDirection.Output;
                    check.Parameters.Add("@message", SqlDbType.VarChar, 200).Direction = ParameterDirection.Output;
                    check.ExecuteNonQuery();
                    previousAttendanceTable = check.Parameters["@previousattendancetable"].Value.ToString();
                    noOfSections = Convert.ToInt32(check.Parameters["@noofsections"].Value);
                    return check.Parameters["@message"].Value.ToString();
                }
                SqlTransaction transaction = myconnection.BeginTransaction();
                foreach (DataRow dr in dtStudents.Rows)
                {
                    SqlCommand mycommand = new SqlCommand("co_promotestudent", myconnection, transaction);
                    mycommand.CommandType = CommandType.StoredProcedure;
                    mycommand.Parameters.Add("@studentid", SqlDbType.Int).Value = dr["StudentId"];
                    mycommand.Parameters.Add("@semesterid", SqlDbType.Int).Value = SemesterId;
                    mycommand.Parameters.Add("@status", SqlDbType.Char, 1).Value = dr["DetainedBy"].ToString();
                    mycommand.Parameters.Add("@acadamicyear", SqlDbType.SmallInt).Value = acadamicYear;
                    mycommand.ExecuteNonQuery();
                }
                transaction.Commit();
                return "";
            }
        }

        /// <summary>
        /// Gets a class section's attendance by subject: subjects held, held by batch, held by student, students,
        /// attended by student, subjects offered, electives offered
        /// </summary>
        public DataSet GetClassAttendance(int CourseId, int BranchId, int SemesterId, int SectionNo, string fromDate, string toDate)
        {
            return FillDataSet("co_getclassattendance @courseid,@branchid,@semesterid,@section,@fromdate,@todate", CommandType.Text, CourseId, BranchId, SemesterId, SectionNo, fromDate, toDate);
        }

        /// <summary>
        /// Runs the given create-or-clear SQL for the summary table, then saves the summary a row at a time; "" when done
        /// </summary>
        public string SaveStudentsPreviousAttendance(string tableName, DataTable dtSummary, string createSql)
        {
            try
            {
                using (SqlConnection myconnection = new SqlConnection(DbConnectionString))
                {
                    myconnection.Open();
                    new SqlCommand(createSql, myconnection).ExecuteNonQuery();
                    foreach (DataRow dr in dtSummary.Rows)
                    {
                        SqlCommand mycommand = new SqlCommand("INSERT INTO " + tableName + " (StudentId, subjectid, classesheld, classesattend) VALUES (@StudentId, @subjectid, @classesheld, @classesattend)", myconnection);
                        mycommand.Parameters.Add("@StudentId", SqlDbType.Int).Value = dr["StudentId"];
                        mycommand.Parameters.Add("@subjectid", SqlDbType.SmallInt).Value = dr["subjectid"];
                        mycommand.Parameters.Add("@classesheld", SqlDbType.VarChar, 3).Value = dr["classesheld"].ToString();
                        mycommand.Parameters.Add("@classesattend", SqlDbType.VarChar, 3).Value = dr["classesattend"].ToString();
                        mycommand.ExecuteNonQuery();
                    }
                }
                return "";
            }
            catch (SqlException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Gets a student's subjects (by roll number) with the faculty who teach them; count gets the student's section
        /// </summary>
        public DataTable ShowStudentSubjects(string studentCode, ref int count)
        {
            SqlParameter[] SqlParm = new SqlParameter[2];
            SqlParm[0] = new SqlParameter("@rollno", SqlDbType.VarChar, 20);
            SqlParm[0].Value = studentCode;
            SqlParm[1] = new SqlParameter("@section", SqlDbType.SmallInt);
            SqlParm[1].Direction = ParameterDirection.Output;
            DataSet ds = SqlHelper.ExecuteDataset(new SqlConnection(DbConnectionString), CommandType.StoredProcedure, "co_showstudentsubjects", SqlParm);
            if (SqlParm[1].Value != DBNull.Value)
                count = Convert.ToInt32(SqlParm[1].Value);
            return ds.Tables[0];
        }

        /// <summary>
        /// Gets the subjects of a class (of an academic batch) with their type and short form
        /// </summary>
        public DataTable GetSubjects(int courseId, int branchId, int semesterId, int batch)
        {
            return GetSubjects(courseId, branchId, semesterId).Tables[0];
        }

        /// <summary>
        /// Gets a subject's planned sessions (all for session 0)
        /// </summary>
        public DataTable GetLessonPlans(int subjectId, int sessionNo)
        {
            return FillDataSet("co_getlessonplans @subjectid,@sessionno", CommandType.Text, subjectId, sessionNo).Tables[0];
        }

        /// <summary>
        /// Gets a past year's lesson plan of a subject section from that year's table; null when there is none
        /// </summary>
        public DataTable GetPerviousLessonPlan(string strTableName, int subjectid, int sectionid)
        {
            DataSet ds = FillDataSet("co_getpreviouslessonplan @tablename,@subjectid,@sectionid", CommandType.Text, strTableName, subjectid, sectionid);
            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        /// <summary>
        /// Gets a class section's time tables of an academic year and their periods
        /// </summary>
        public DataSet GetPreviousTimeTable(int courseid, int branchid, int semesterid, int sectionid, int academicyear)
        {
            return FillDataSet("co_getprevioustimetable @courseid,@branchid,@semesterid,@sectionid,@academicyear", CommandType.Text, courseid, branchid, semesterid, sectionid, academicyear);
        }

        /// <summary>
        /// Gets the departments (all for 0)
        /// </summary>
        public DataTable GetDepartments(int departmentId)
        {
            return FillDataSet("co_getdepartments @departmentid", CommandType.Text, departmentId).Tables[0];
        }

        /// <summary>
        /// Gets a class section's subjects with their faculty and weekly periods
        /// </summary>
        public DataTable TeachingDistributionLoad(int CourseId, int BranchId, int SemesterId, int Section)
        {
            return FillDataSet("co_teachingloadbyclass @courseid,@branchid,@semesterid,@section", CommandType.Text, CourseId, BranchId, SemesterId, Section).Tables[0];
        }

        /// <summary>
        /// Gets a department's faculty, and the weekly theory and lab periods each takes a class section
        /// </summary>
        public DataSet TeachingDistributionLoad(int DepartmentId)
        {
            return FillDataSet("co_teachingloadbydepartment @departmentid", CommandType.Text, DepartmentId);
        }

        /// <summary>
        /// Gets a course semester's internal examinations
        /// </summary>
        public DataSet GetInternalExams(int courseId, int semesterId)
        {
            return FillDataSet("co_getinternalexams @courseid,@semesterid", CommandType.Text, courseId, semesterId);
        }

        /// <summary>
        /// Gets a faculty member's (by code) weekly time table
        /// </summary>
        public DataTable GetEmployeeTimeTable(string employeeCode)
        {
            return FillDataSet("co_getemployeetimetable @employeecode", CommandType.Text, employeeCode).Tables[0];
        }

        /// <summary>
        /// Gets a faculty member and the weekly theory and lab periods they take a class section
        /// </summary>
        public DataSet TeachingDistributionLoadByEmployee(int empId)
        {
            return FillDataSet("co_teachingloadbyemployee @employeeid", CommandType.Text, empId);
        }

        public DataTable GetAdditionalWork(int empId)
        {
            return FillDataSet("co_getadditionalwork @employeeid", CommandType.Text, empId).Tables[0];
        }

        /// <summary>
        /// Gets the conferences and workshops a faculty member attended in a year
        /// </summary>
        public DataTable GetFacultyAchievements(int empId, int year)
        {
            return FillDataSet("co_getfacultyconferences @employeeid,@year", CommandType.Text, empId, year).Tables[0];
        }

        public DataTable GetFacultyAchievements(int empId)
        {
            return GetFacultyAchievements(empId, 0);
        }

        public DataTable GetFacultyConferences(int userid)
        {
            return GetFacultyAchievements(userid, 0);
        }

        /// <summary>
        /// Saves a conference a faculty member attended (serial number 0 for a new one) with the names of its files
        /// </summary>
        public string InsertUpdateFacultyConference(int serialno, int userid, string theme, string fromdate, string todate, int organizedby, string organization,
            int venueid, string venuename, string title, char conferencetype, string[] fileNames, string[] folderNames)
        {
            return FillDataSet("co_insertupdatefacultyconference @serialno,@employeeid,@theme,@fromdate,@todate,@organizedby,@organization,@venueid,@venuename,@title,@conferencetype,@paperfile,@certfile",
                CommandType.Text, serialno, userid, theme, fromdate, todate, organizedby, organization, venueid, venuename, title, conferencetype.ToString(),
                fileNames[0] ?? "", fileNames[1] ?? "").Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// Deletes a conference; "" when done
        /// </summary>
        public string DeleteFacultyConference(int serialno)
        {
            FillDataSet("co_deletefacultyconference @serialno", CommandType.Text, serialno);
            return "";
        }

        /// <summary>
        /// Gets a faculty member's research papers of a year
        /// </summary>
        public DataTable GetFacultyResearchPapers(int empId, int year)
        {
            return FillDataSet("co_getfacultyresearchpapers @employeeid,@year", CommandType.Text, empId, year).Tables[0];
        }

        public DataTable GetFacultyResearchPapers(int empId)
        {
            return GetFacultyResearchPapers(empId, 0);
        }

        /// <summary>
        /// Saves a research paper (serial number 0 for a new one)
        /// </summary>
        public string InsertUpdateFacultyResearchPaper(int SerialNo, int EmployeeId, string papertitle, string journal, string indexfactor, string doi, string dop,
            string url, string volume, char typeofpaper, string filename)
        {
            return FillDataSet("co_insertupdatefacultyresearchpaper @serialno,@employeeid,@papertitle,@journal,@indexfactor,@doi,@publicationdate,@url,@volume,@typeofpaper,@filename",
                CommandType.Text, SerialNo, EmployeeId, papertitle, journal, indexfactor, doi, dop, url, volume, typeofpaper.ToString(), filename ?? "").Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// Deletes a research paper; "" when done
        /// </summary>
        public string DeleteFacultyResearchPaper(int SerialNo)
        {
            FillDataSet("co_deletefacultyresearchpaper @serialno", CommandType.Text, SerialNo);
            return "";
        }

        /// <summary>
        /// Gets a research paper with its author's department and designation
        /// </summary>
        public DataRow GetResearchPaper(int serialNo)
        {
            return FillDataSet("co_getresearchpaper @serialno", CommandType.Text, serialNo).Tables[0].Rows[0];
        }

        public DataTable GetDepartmentResearchPapers(int departmentId)
        {
            return FillDataSet("co_getdepartmentresearchpapers @departmentid", CommandType.Text, departmentId).Tables[0];
        }

        /// <summary>
        /// Gets a faculty member's dashboard: each subject section's absentees of the date and lesson plan progress,
        /// their pending assignments, their conferences of the year
        /// </summary>
        public DataSet GetFacultyDashBoardData(int empId, string date)
        {
            return FillDataSet("co_getfacultydashboarddata @empid,@doa", CommandType.Text, empId, date);
        }

        public DataTable GetSubjectAttendanceSummary(int subjectId, int sectionId)
        {
            return FillDataSet("co_getsubjectattendancesummary @subjectid,@sectionid", CommandType.Text, subjectId, sectionId).Tables[0];
        }

        /// <summary>
        /// Gets a faculty member's classes on a date (dd-MMM-yyyy)
        /// </summary>
        public DataTable GetEmployeeSchedule(int empId, string date)
        {
            return FillDataSet("co_getemployeeschedule @empid,@doa", CommandType.Text, empId, date).Tables[0];
        }

        /// <summary>
        /// Gets the departments
        /// </summary>
        public DataTable showDepartments()
        {
            return FillDataSet("co_showdepartments", CommandType.Text).Tables[0];
        }

        /// <summary>
        /// Gets a department's staff (EID, EmployeeName)
        /// </summary>
        public DataTable showDeptStaff(int deptid)
        {
            return FillDataSet("co_showdeptstaff @deptid", CommandType.Text, deptid).Tables[0];
        }

        /// <summary>
        /// Gets the staff of a department, or of all for 0 or less
        /// </summary>
        public DataTable showAllStaff(int deptid)
        {
            return showDeptStaff(deptid);
        }

        /// <summary>
        /// Gets a faculty member's periods on a date (dd/MM/yyyy) with the substitutes proposed and their approvals
        /// </summary>
        public DataTable getClasses(int empId, string date, string course, string semester, string section)
        {
            return FillDataSet("co_getclasses @empid,@doa", CommandType.Text, empId, date).Tables[0];
        }

        /// <summary>
        /// Saves the substitutes a faculty member asks for their periods of a date (lists separated by commas, in step)
        /// </summary>
        public string saveSubstitureRequest(string employees, string periods, string subjects, string date, string remarks, int empId, string sections)
        {
            string[] employeeIds = employees.Split(','), periodNos = periods.Split(','), subjectIds = subjects.Split(','), sectionNames = sections.Split(',');
            using (SqlConnection myconnection = new SqlConnection(DbConnectionString))
            {
                myconnection.Open();
                SqlTransaction transaction = myconnection.BeginTransaction();
                for (int i = 0; i < periodNos.Length; i++)
                {
                    SqlCommand mycommand = new SqlCommand("co_savesubstituterequest", myconnection, transaction);
                    mycommand.CommandType = CommandType.StoredProcedure;
                    mycommand.Parameters.Add("@empid", SqlDbType.Int).Value = empId;
                    mycommand.Parameters.Add("@substituteid", SqlDbType.Int).Value = int.Parse(employeeIds[i]);
                    mycommand.Parameters.Add("@periodno", SqlDbType.SmallInt).Value = short.Parse(periodNos[i]);
                    mycommand.Parameters.Add("@subjectid", SqlDbType.SmallInt).Value = short.Parse(subjectIds[i]);
                    mycommand.Parameters.Add("@doa", SqlDbType.VarChar, 20).Value = date;
                    mycommand.Parameters.Add("@section", SqlDbType.VarChar, 2).Value = sectionNames[i].Trim();
                    mycommand.ExecuteNonQuery();
                }
                transaction.Commit();
            }
            return "Substitution request saved";
        }

        /// <summary>
        /// Gets the user's level and department, and the leave requests in a date range that the level sees
        /// </summary>
        public DataSet showStaffLeaves(int userId, string fdate, string tdate, int deptid, int staffid, int statusid)
        {
            return FillDataSet("co_showstaffleaves @userid,@fdate,@tdate,@deptid,@staffid,@statusid", CommandType.Text, userId, fdate, tdate, deptid, staffid, statusid);
        }

        /// <summary>
        /// Gets a leave request's employee and dates, and the class work adjusted for it
        /// </summary>
        public DataSet showClassAdjustments(int slno)
        {
            return FillDataSet("co_showclassadjustments @slno", CommandType.Text, slno);
        }

        /// <summary>
        /// Gets the file names (Attachment) of an assignment (type a) or of its responses
        /// </summary>
        public DataTable getStudentsAssigmentsAttachments(int assignmentId, string type)
        {
            return FillDataSet("co_getstudentsassignmentsattachments @assignmentid,@type", CommandType.Text, assignmentId, type).Tables[0];
        }

        /// <summary>
        /// Gets the students a faculty member counsels (StudentId, SName)
        /// </summary>
        public DataTable getCounsellingStudentsByEmployee(int employeeId, ref string message)
        {
            return FillDataSet("co_getcounsellingstudentsbyemployee @employeeid", CommandType.Text, employeeId).Tables[0];
        }

        /// <summary>
        /// Gets a faculty member's counselling comments for a student
        /// </summary>
        public DataTable getCounsellingComments(int staffId, int studentId, ref string message)
        {
            return FillDataSet("co_getcounsellingcomments @staffid,@studentid", CommandType.Text, staffId, studentId).Tables[0];
        }

        /// <summary>
        /// Saves a counselling comment (comment id 0 for a new one); the date as yyyy-MM-dd
        /// </summary>
        public string InsertUpdateComments(int commentId, int studentId, int staffId, string comments, string studentResponse, string date)
        {
            return FillDataSet("co_insertupdatecomments @commentid,@studentid,@staffid,@comments,@response,@commentdate", CommandType.Text,
                commentId, studentId, staffId, comments, studentResponse, date).Tables[0].Rows[0][0].ToString();
        }

        public string DeleteComments(int commentId, int staffId)
        {
            return FillDataSet("co_deletecomments @commentid,@staffid", CommandType.Text, commentId, staffId).Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// Gets the transfer certificates not yet handed over of the students whose roll numbers start with the one given
        /// </summary>
        public DataTable GetStudentsTcIssueDetails(string RollNo)
        {
            return FillDataSet("co_getstudentstcissuedetails @rollno", CommandType.Text, RollNo).Tables[0];
        }

        /// <summary>
        /// Records the transfer certificates of the roll numbers (separated by commas) handed over
        /// </summary>
        public string InsertTCIssueDetails(string strRollNos)
        {
            return FillDataSet("co_inserttcissuedetails @rollnos", CommandType.Text, strRollNos).Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// A student's class by roll number, then the parents' address; Message gets the error
        /// </summary>
        public DataSet GetParentsCorrespondenceDetails(string RollNo, ref string Message)
        {
            try
            {
                return FillDataSet("co_getparentscorrespondencedetails @rollno", CommandType.Text, RollNo);
            }
            catch (SqlException ex)
            {
                Message = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// A class section's students (StudentId, RollNo, StudentName); status R: those who have not left the college
        /// </summary>
        public DataTable GetStudentsByCourseBranch(int CourseId, int BranchId, int SemesterId, int SectionId, char status)
        {
            return FillDataSet("co_getstudentsbycoursebranch @courseid,@branchid,@semesterid,@sectionid,@status", CommandType.Text,
                CourseId, BranchId, SemesterId, SectionId, status.ToString()).Tables[0];
        }

        /// <summary>
        /// What a type of certificate prints for the roll numbers (separated by commas), then the ones already issued
        /// </summary>
        public DataSet GetStudentsByRolenos(string strRollNos, string certificateType)
        {
            return FillDataSet("co_getstudentsbyrollnos @rollnos,@certificatetype", CommandType.Text, strRollNos, certificateType);
        }

        /// <summary>
        /// Sets the next serial number of a type of certificate; "" when done, else the error
        /// </summary>
        public string UpdateCertificateTypeSerialno(int nextSerialNo, string certificateType)
        {
            try
            {
                FillDataSet("co_updatecertificatetypeserialno @nextserialno,@certificatetype", CommandType.Text, nextSerialNo, certificateType);
                return "";
            }
            catch (SqlException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// The fees the roll numbers (separated by commas) paid (rollno, feename, paidamount), in this academic year only when asked
        /// </summary>
        public DataSet GetStudentFees(string strRollNos, bool currentYear)
        {
            return FillDataSet("co_getstudentfees @rollnos,@currentyear", CommandType.Text, strRollNos, currentYear ? 1 : 0);
        }

        /// <summary>
        /// Whether a day is in an academic calendar (active) and the holiday it is (vacation, null on a working day)
        /// </summary>
        public DataRow CheckDate(DateTime day)
        {
            return FillDataSet("co_checkdate @doa", CommandType.Text, day).Tables[0].Rows[0];
        }

        /// <summary>
        /// A class by its id (branch id * 1000 + semester id): coursename, branchcode, semestername, yearname, batch
        /// </summary>
        public DataTable GetCourseBranchSemester(int cbsId)
        {
            return FillDataSet("co_getcoursebranchsemester @cbsid", CommandType.Text, cbsId).Tables[0];
        }

        /// <summary>
        /// The students of a class (branch id * 1000 + semester id) of a batch (0: any) with their records
        /// </summary>
        public DataSet ReadActiveStudents(int cbsId, int batchId)
        {
            return FillDataSet("co_readactivestudents @cbsid,@batchid", CommandType.Text, cbsId, batchId);
        }

        /// <summary>
        /// A student's notes: wardenstarred, narration (no row for a student without a record)
        /// </summary>
        public DataTable GetStudentNotes(string rollNo)
        {
            return FillDataSet("co_getstudentnotes @rollno", CommandType.Text, rollNo).Tables[0];
        }

        /// <summary>
        /// Records the certificates issued (studentid, certificatetype, issuedon, issuedby), a row at a time
        /// </summary>
        public string SaveStudentIssuedCertificates(DataTable dtIssueData)
        {
            try
            {
                foreach (DataRow dr in dtIssueData.Rows)
                    FillDataSet("co_savestudentissuedcertificate @studentid,@certificatetype,@issuedon,@issuedby", CommandType.Text,
                        dr["studentid"], dr["certificatetype"], dr["issuedon"], dr["issuedby"]);
                return dtIssueData.Rows.Count + " certificates recorded";
            }
            catch (SqlException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// A course's branches (BranchId, BranchName), then its semesters (SemesterId, SemesterName, Batch)
        /// </summary>
        public DataSet GetBranches(int courseId)
        {
            return GetBranchesAndSemestersByCourseId(courseId);
        }

        /// <summary>
        /// The specializations offered to a class, its students of a batch (0: any), their elective subjects, and each
        /// specialization's subjects
        /// </summary>
        public DataSet GetStudentsElectives(int courseId, int batch, int branchId, int semesterId)
        {
            return FillDataSet("co_getstudentselectives @courseid,@batch,@branchid,@semesterid", CommandType.Text, courseId, batch, branchId, semesterId);
        }

        /// <summary>
        /// Replaces the elective subjects of a semester of a branch's students with those given (StudentId, ElectiveId), a row at a time
        /// </summary>
        public string SaveStudentsElectives(int branchId, int semesterId, DataTable dtElectives)
        {
            try
            {
                FillDataSet("co_clearstudentselectives @branchid,@semesterid", CommandType.Text, branchId, semesterId);
                foreach (DataRow dr in dtElectives.Rows)
                    FillDataSet("co_savestudentelective @studentid,@electiveid", CommandType.Text, dr["StudentId"], dr["ElectiveId"]);
                return "Electives saved";
            }
            catch (SqlException ex)
            {
                return ex.Message;
            }
        }

        public DataTable GetSpecializations()
        {
            return FillDataSet("co_getspecializations", CommandType.Text).Tables[0];
        }

        /// <summary>
        /// Adds (I), renames (U) or deletes (D) a specialization
        /// </summary>
        public string InsertUpdateSpecialization(char mode, int serialNo, string specialization)
        {
            try
            {
                return FillDataSet("co_insertupdatespecialization @mode,@serialno,@specialization", CommandType.Text, mode.ToString(), serialNo, specialization)
                    .Tables[0].Rows[0][0].ToString();
            }
            catch (SqlException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// A branch's specializations (serialno, specialization), then the ones it does not offer
        /// </summary>
        public DataSet GetBranchSpecializations(int branchId)
        {
            return FillDataSet("co_getbranchspecializations @branchid", CommandType.Text, branchId);
        }

        /// <summary>
        /// Sets the specializations a branch offers
        /// </summary>
        public string SaveBranchSpecializations(int branchId, int[] serialNos)
        {
            try
            {
                FillDataSet("co_clearbranchspecializations @branchid", CommandType.Text, branchId);
                foreach (int serialNo in serialNos)
                    FillDataSet("co_savebranchspecialization @branchid,@serialno", CommandType.Text, branchId, serialNo);
                return "Specializations saved";
            }
            catch (SqlException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Each branch of a course with its specializations (branchname, specialization)
        /// </summary>
        public DataTable GetCourseSpecializations(int courseId)
        {
            return FillDataSet("co_getcoursespecializations @courseid", CommandType.Text, courseId).Tables[0];
        }

        /// <summary>
        /// A student's internal exam marks of the present semester: [2] marks (ExamId, SubjectId, Marks), [6] subjects
        /// (SubjectId, ShortForm, SubjectType), [7] exams (ExamId, ExamName)
        /// </summary>
        public DataSet ShowStudentPresentPerformance(string rollNo)
        {
            return FillDataSet("co_showstudentpresentperformance @rollno", CommandType.Text, rollNo);
        }

        /// <summary>
        /// A student's results in the exams before the course, then the student's gender
        /// </summary>
        public DataSet GetStudentPastPerformance(string rollNo)
        {
            return FillDataSet("co_getstudentpastperformance @rollno", CommandType.Text, rollNo);
        }

        /// <summary>
        /// The assignments of a student's class section the student has not answered
        /// </summary>
        public DataTable showAssignmentsForStudent(string roll)
        {
            return FillDataSet("co_showassignmentsforstudent @rollno", CommandType.Text, roll).Tables[0];
        }

        /// <summary>
        /// Records a student's answer to an assignment
        /// </summary>
        public string SaveStudentsResponse(int anumber, string roll, string filename, string remarks)
        {
            try
            {
                return FillDataSet("co_savestudentsresponse @assignmentid,@rollno,@filename,@remarks", CommandType.Text, anumber, roll, filename ?? "", remarks ?? "")
                    .Tables[0].Rows[0][0].ToString();
            }
            catch (SqlException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// The latest project of each faculty member of a department; msg gets the error
        /// </summary>
        public DataTable GetRecentProjectByDeptId(int deptId, ref string msg)
        {
            try
            {
                return FillDataSet("co_getrecentprojectbydeptid @departmentid", CommandType.Text, deptId).Tables[0];
            }
            catch (SqlException ex)
            {
                msg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// A faculty member's project's reviews (DOR, PercentageCompletion, Remarks); msg gets the error
        /// </summary>
        public DataTable GetProjectReviews(int employeeId, int projectId, ref string msg)
        {
            try
            {
                return FillDataSet("co_getprojectreviews @employeeid,@projectid", CommandType.Text, employeeId, projectId).Tables[0];
            }
            catch (SqlException ex)
            {
                msg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Past students' projects by id or by a word of the name
        /// </summary>
        public DataTable ProjectSearch(string searchWord, string userCode)
        {
            return FillDataSet("co_projectsearch @searchword,@usercode", CommandType.Text, searchWord, userCode).Tables[0];
        }

        public DataTable GetFeedbackCategories()
        {
            return FillDataSet("co_getfeedbackcategories", CommandType.Text).Tables[0];
        }

        public DataTable GetFeedbackQuestions(int categoryId)
        {
            return FillDataSet("co_getfeedbackquestions @categoryid", CommandType.Text, categoryId).Tables[0];
        }

        /// <summary>
        /// Adds a category's question (QuestionId 0) or changes one
        /// </summary>
        public string InsertUpdateFeedbackQuestion(int QuestionId, string Question, int categoryId, bool activestatus)
        {
            try
            {
                return FillDataSet("co_insertupdatefeedbackquestion @questionid,@question,@categoryid,@activestatus", CommandType.Text,
                    QuestionId, Question, categoryId, activestatus ? 1 : 0).Tables[0].Rows[0][0].ToString();
            }
            catch (SqlException ex)
            {
                return ex.Message;
            }
        }

        public string DeleteFeedbackQuestion(int QuestionId)
        {
            try
            {
                return FillDataSet("co_deletefeedbackquestion @questionid", CommandType.Text, QuestionId).Tables[0].Rows[0][0].ToString();
            }
            catch (SqlException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// The feedback past students of a class gave: questions, forms, ratings and the rating scale
        /// </summary>
        public DataSet GetAlumniFeedback(int courseid, int branchid, int batch, int forthesemester, int sectionid, int termid)
        {
            return FillDataSet("co_getalumnifeedback @courseid,@branchid,@batch,@forthesemester,@sectionid,@termid", CommandType.Text,
                courseid, branchid, batch, forthesemester, sectionid, termid);
        }

        /// <summary>
        /// Each activity of an exam phase with the students who rated it and their points
        /// </summary>
        public DataTable GetGeneralActivityFeedbackReport(int examId)
        {
            return FillDataSet("co_getgeneralactivityfeedbackreport @examid", CommandType.Text, examId).Tables[0];
        }

        public DataTable GetResourceTypes()
        {
            return FillDataSet("co_getresourcetypes", CommandType.Text).Tables[0];
        }

        /// <summary>
        /// A user's resources for a course, branch and semester (0, 0 and -1: all) of a type (0: all)
        /// </summary>
        public DataTable getResources(int CourseId, int BranchId, int ResourceType, int semesterid, int Userid)
        {
            return FillDataSet("co_getresources @courseid,@branchid,@resourcetype,@semesterid,@userid", CommandType.Text,
                CourseId, BranchId, ResourceType, semesterid, Userid).Tables[0];
        }

        /// <summary>
        /// The resources whose title holds the keyword, of a type (0: all)
        /// </summary>
        public DataTable getResources(int userId, int ResourceType, string Keyword)
        {
            return FillDataSet("co_searchresources @userid,@resourcetype,@keyword", CommandType.Text, userId, ResourceType, Keyword ?? "").Tables[0];
        }

        /// <summary>
        /// Deletes a resource's record; "" when done, else the error
        /// </summary>
        public string DeleteResources(int ResourceId)
        {
            try
            {
                FillDataSet("co_deleteresource @resourceid", CommandType.Text, ResourceId);
                return "";
            }
            catch (SqlException ex)
            {
                return ex.Message;
            }
        }

        #endregion Attendance Offline





        #region Utility Functions
        public string ExportStudentsAttendance(int courseid, int branchid, int semesterid, int sectionid, string doa, DataTable dtableStudentAttendance)
        {

            string ErrorMessage = "";

            using (SqlConnection myconnection = new SqlConnection(Settings.database.ConnectionString))
            {
                myconnection.Open();
                SqlTransaction transaction = myconnection.BeginTransaction();
                foreach (DataRow dr in dtableStudentAttendance.Rows)
                {
                    using (SqlCommand mycommand = new SqlCommand("co_Insert_Student_Attendence_New", myconnection, transaction))
                    {
                        mycommand.CommandType = CommandType.StoredProcedure;
                        mycommand.Parameters.Add("@doattendence", SqlDbType.Date).Value = General.GetDateTimeFromText(doa);
                        mycommand.Parameters.Add("@courseid", SqlDbType.Int).Value = courseid;
                        mycommand.Parameters.Add("@branchid", SqlDbType.Int).Value = branchid;
                        mycommand.Parameters.Add("@semesterid", SqlDbType.Int).Value = semesterid;
                        mycommand.Parameters.Add("@rollno", SqlDbType.Int).Value = Convert.ToInt32(dr["RollNo"]);
                        mycommand.Parameters.Add("@periods", SqlDbType.VarChar, 10).Value = dr["Periods"];
                        mycommand.Parameters.Add("@batch", SqlDbType.VarChar, 5).Value = dr["batch"];
                        mycommand.Parameters.Add("@exportedby", SqlDbType.VarChar, 15).Value = "admin";
                        mycommand.Parameters.Add("@sectionid", SqlDbType.SmallInt).Value = sectionid;
                        mycommand.Parameters.Add("@fnids", SqlDbType.SmallInt).Value = dr["fnid"];
                        mycommand.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
            return ErrorMessage;

        }
        /// <summary>
        /// Gets the data set from the database
        /// </summary>
        /// <param name="SqlProc">Sql command text</param>
        /// <param name="cmdType">Command type</param>
        /// <param name="prm">Parameter values</param>
        /// <returns></returns>
        private DataSet FillDataSet(string SqlProc, CommandType cmdType, params object[] prm)
        {
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(this.DbConnectionString);
                if (conn != null && conn.State == ConnectionState.Closed)
                    conn.Open();
                return SqlHelper.ExecuteDataset(conn, cmdType, SqlProc, prm);
            }
            catch (Exception exc)
            {
                throw (exc);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// Gets the courses
        /// </summary>
        /// <param name="IncludePG">Whether to include post graduate courses</param>
        /// <returns>Courses dataset</returns>
        public DataSet GetCourses(bool IncludePG)
        {
            SqlConnection sqlCon = null;
            try
            {
                sqlCon = new SqlConnection(DbConnectionString);
                return FillDataSet("[co_getcourses] @pg,@ret_val", CommandType.Text, IncludePG ? 1 : 0);
            }
            catch (Exception exc)
            {
                throw (exc);
            }
            finally
            {
                if (sqlCon != null)
                    sqlCon.Close();
            }
        }
        #endregion Utility Functions
    }

}
