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
    }
}
