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
