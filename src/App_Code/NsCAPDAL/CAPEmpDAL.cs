using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace NsCAPDAL
{
    /// <summary>
    /// Data access for employee data
    /// </summary>
    public class CAPEmpDAL
    {
        private string DbConnectionString;

        public CAPEmpDAL()
        {
            DbConnectionString = Settings.database.ConnectionString;
        }

        private DataSet Fill(string sqlText, params object[] values)
        {
            return SqlHelper.ExecuteDataset(new SqlConnection(DbConnectionString), CommandType.Text, sqlText, values);
        }

        /// <summary>
        /// Gets the subjects and sections an employee teaches: Subject, SubjectValue (subjectid~sectionid~courseid~semesterid), SemesterName
        /// </summary>
        public DataTable GetEmployeeSubjects(int empId, ref string error)
        {
            try
            {
                return Fill("co_getemployeesubjects @empid", empId).Tables[0];
            }
            catch (SqlException ex)
            {
                error = ex.Message;
                return new DataTable();
            }
        }

        /// <summary>
        /// Gets a subject section's lesson plan against what was covered; faculty gets the faculty list (leading comma)
        /// </summary>
        public DataTable GetLPlan(int subjectId, int sectionId, ref string faculty)
        {
            SqlParameter[] SqlParm = new SqlParameter[3];
            SqlParm[0] = new SqlParameter("@subjectid", SqlDbType.SmallInt);
            SqlParm[0].Value = subjectId;
            SqlParm[1] = new SqlParameter("@sectionid", SqlDbType.SmallInt);
            SqlParm[1].Value = sectionId;
            SqlParm[2] = new SqlParameter("@faculty", SqlDbType.VarChar, 500);
            SqlParm[2].Direction = ParameterDirection.Output;
            DataSet ds = SqlHelper.ExecuteDataset(new SqlConnection(DbConnectionString), CommandType.StoredProcedure, "co_getlplan", SqlParm);
            faculty = SqlParm[2].Value.ToString();
            return ds.Tables[0];
        }

        /// <summary>
        /// Gets a subject section's planned sessions with when each was conducted and its verification
        /// </summary>
        public DataTable GetSubjectSessions(int subjectId, int sectionId)
        {
            return Fill("co_getsubjectsessions @subjectid,@sectionid", subjectId, sectionId).Tables[0];
        }

        public string SaveSubjectSessionConductedOn(int serialNo, int subjectId, int empId, int sessionId, int sectionId, string conductedOn)
        {
            return Fill("co_savesubjectsessionconductedon @serialno,@subjectid,@empid,@sessionid,@sectionid,@conductedon",
                serialNo, subjectId, empId, sessionId, sectionId, conductedOn).Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// Gets the sessions conducted for a class section on a date (dd/MM/yyyy)
        /// </summary>
        public DataTable GetConductedSessions(int branchId, int semesterId, int sectionId, string conductedOn)
        {
            return Fill("co_getconductedsessions @branchid,@semesterid,@sectionid,@conductedon", branchId, semesterId, sectionId, conductedOn).Tables[0];
        }

        public string UpdateSubjectSessionVerified(int serialNo, bool verify, string remarks)
        {
            return Fill("co_updatesubjectsessionverified @serialno,@verify,@remarks", serialNo, verify, remarks).Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// Gets the sessions an employee covered of a subject for a section
        /// </summary>
        public DataTable getUnitsCovered(int employeeId, int subjectId, int sectionId)
        {
            return Fill("co_getunitscovered @employeeid,@subjectid,@sectionid", employeeId, subjectId, sectionId).Tables[0];
        }

        /// <summary>
        /// Copies a subject section's lesson plan to another subject section; returns the outcome
        /// </summary>
        public string CopyLessonPlan(int sourceSubject, int destinationSubject, int fromSection, int toSection)
        {
            return Fill("co_copylessonplan @sourcesubject,@destinationsubject,@fromsection,@tosection", sourceSubject, destinationSubject, fromSection, toSection).Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// Gets a department's staff of a type (T teaching, N non-teaching)
        /// </summary>
        public DataTable GetEmployeeList(int departmentId, char staffType)
        {
            return Fill("co_getemployeelist @departmentid,@stafftype", departmentId, staffType.ToString()).Tables[0];
        }

        /// <summary>
        /// Gets an employee's leave requests
        /// </summary>
        public DataTable GetEmployeeLeaveHistory(int empId)
        {
            return Fill("co_getemployeeleavehistory @empid", empId).Tables[0];
        }

        /// <summary>
        /// Gets the entry an employee made for a session of a subject's plan on a date (dd/MM/yyyy)
        /// </summary>
        public DataTable GetUnitsCoveredForRemarksEntry(int userId, int subjectId, int sectionId, string dateOfTeach, bool forRemarks, int sessionNo)
        {
            SqlConnection sqlCon = null;
            try
            {
                sqlCon = new SqlConnection(DbConnectionString);
                SqlParameter[] SqlParm = new SqlParameter[6];
                SqlParm[0] = new SqlParameter("@employeeid", SqlDbType.Int);
                SqlParm[0].Value = userId;
                SqlParm[1] = new SqlParameter("@subjectid", SqlDbType.SmallInt);
                SqlParm[1].Value = subjectId;
                SqlParm[2] = new SqlParameter("@sectionid", SqlDbType.SmallInt);
                SqlParm[2].Value = sectionId;
                SqlParm[3] = new SqlParameter("@dateofteach", SqlDbType.VarChar, 10);
                SqlParm[3].Value = dateOfTeach;
                SqlParm[4] = new SqlParameter("@forremarks", SqlDbType.Bit);
                SqlParm[4].Value = forRemarks;
                SqlParm[5] = new SqlParameter("@sessionno", SqlDbType.TinyInt);
                SqlParm[5].Value = sessionNo;
                return SqlHelper.ExecuteDataset(sqlCon, CommandType.StoredProcedure, "co_getunitscoveredforremarksentry", SqlParm).Tables[0];
            }
            finally
            {
                if (sqlCon != null)
                    sqlCon.Close();
            }
        }

        /// <summary>
        /// Keeps a file uploaded from an offline tool (OFFLINEATTENDANCE, OFFLINELP or OFFLINEMARKS); returns the outcome
        /// </summary>
        public string ExportFile(string reportType, string fileName, byte[] content)
        {
            SqlConnection sqlCon = null;
            try
            {
                sqlCon = new SqlConnection(DbConnectionString);
                SqlParameter[] SqlParm = new SqlParameter[3];
                SqlParm[0] = new SqlParameter("@reporttype", SqlDbType.VarChar, 20);
                SqlParm[0].Value = reportType;
                SqlParm[1] = new SqlParameter("@filename", SqlDbType.VarChar, 260);
                SqlParm[1].Value = fileName;
                SqlParm[2] = new SqlParameter("@content", SqlDbType.VarBinary, -1);
                SqlParm[2].Value = content;
                return SqlHelper.ExecuteDataset(sqlCon, CommandType.StoredProcedure, "co_exportfile", SqlParm).Tables[0].Rows[0][0].ToString();
            }
            finally
            {
                if (sqlCon != null)
                    sqlCon.Close();
            }
        }

        /// <summary>
        /// Whether the warden has starred a student
        /// </summary>
        public bool isWardenStarred(string rollNo)
        {
            DataTable dt = new CAPAdminDAL().GetStudentNotes(rollNo);
            return dt.Rows.Count > 0 && Convert.ToBoolean(dt.Rows[0]["wardenstarred"]);
        }
    }
}
