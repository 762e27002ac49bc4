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

                DataSet dsHod = SqlHelper.ExecuteDataset(sqlCon, CommandType.StoredProcedure, "co_getdailyattendence", SqlParm);

                chrError = SqlParm[5].Value.ToString();

                if (dsHod.Tables.Count >= 6)
                {
                    ds = dsHod;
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

        #endregion Attendance Offline





        #region Utility Functions
        public string ExportStudentsAttendance(int courseid, int branchid, int semesterid, int sectionid, string doa, DataTable dtableStudentAttendance)
        {

            string ErrorMessage = "";

            using (SqlConnection myconnection = new SqlConnection(Settings.database.ConnectionString))
            {
                myconnection.Open();
                foreach (DataRow dr in dtableStudentAttendance.Rows)
                {
                    using (SqlCommand mycommand = new SqlCommand("co_Insert_Student_Attendence_New", myconnection))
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
            DataSet ds = new DataSet();
            SqlConnection sqlCon = null;
            try
            {
                sqlCon = new SqlConnection(DbConnectionString);
                return FillDataSet("[co_getcourses] @pg,@ret_val", CommandType.Text, IncludePG == true ? 1 : 0);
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
