/*
 * Reads and writes an OLE DB database for a health-record and household-account program, one
 * public method per lookup, count, insert or report. Every method takes a string array whose
 * element 0 is the connection string; later elements are query values such as a parent code, user
 * ID or date range. Each call builds its own connection and adapter, so no state is shared and
 * methods can be called in any order. Failures never surface as exceptions: a catch-all turns any
 * error, including a missing array element or an empty result, into null, an empty string, 0 or 1
 * depending on the return type.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;

namespace HealthRecord
{
	/// <summary>
	/// 此类用于数据访问单元方法
	/// </summary>
	public partial class DA
	{
		#region 绑定社区
		/// <summary>
		/// 绑定社区
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNXZBIND(string[] Condition)
		{
			// The ds starts non-null so a successful query with no matches still returns an empty
			// DataSet; only a thrown error yields null.
			DataSet ds=new DataSet();
			try
			{
				// Condition[0] must be an OLE DB connection string; a null or missing element
				// throws here and is reported as a null result.
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select AreaCode,AreaName from S10104 where AreaJB='1'";
				oda.SelectCommand.CommandText=sql;
				// Fill opens the closed connection itself and closes it afterwards; with no table
				// name the result lands in a table named "Table".
				oda.Fill(ds);
			}
			catch
			{
				// Callers tell failure from "no rows" by null versus an empty table.
				ds=null;
			}
			return ds;
		}
		#endregion

		#region 绑定社区
		/// <summary>
		/// 绑定社区
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNXZBIND2(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				// Second-level areas, restricted to those whose PRANT equals the code passed in,
				// normally an AreaCode chosen from the level-1 list.
				string sql="select AreaCode,AreaName from S10104 where AreaJB='2'and PRANT=?";
				oda.SelectCommand.CommandText=sql;
				// OLE DB binds "?" placeholders by position, not by name, so parameters must be
				// added in the order they appear; a null code becomes "", which matches only rows
				// whose PRANT is an empty string.
				oda.SelectCommand.Parameters.AddWithValue("?",Condition[1]??"");
				oda.Fill(ds);
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion

		#region 绑定社区
		/// <summary>
		/// 绑定社区
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNXZBIND3(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				// Third level of the same hierarchy: Condition[1] is expected to be a level-2
				// AreaCode.
				string sql="select AreaCode,AreaName from S10104 where AreaJB='3'and PRANT=?";
				oda.SelectCommand.CommandText=sql;
				oda.SelectCommand.Parameters.AddWithValue("?",Condition[1]??"");
				oda.Fill(ds);
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
		#region 绑定sex
		/// <summary>
		/// 绑定sex
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNSexBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select CODE,NAME from S10101";
				oda.SelectCommand.CommandText=sql;
				// The named table lets callers bind to ds.Tables["sexbind"]; the lookup methods
				// below follow the same pattern with their own table names.
				oda.Fill(ds,"sexbind");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion

		#region 绑定主治医生
		/// <summary>
		/// 绑定主治医生
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNZRDoctorBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select DOCCODE,DOCNAME from ZRDoctor";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"zrdoctor");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
		#region 绑定调查医生
		/// <summary>
		/// 绑定调查医生
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNPersonBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select CODE,NAME from JDPERSON";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"jdperson");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion

		#region 绑定名族
		/// <summary>
		/// 绑定名族
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNNationBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				// Sorting by CODE keeps the list order stable; the sex, attending-doctor and
				// survey-person lists above have no ORDER BY, so their order is whatever the
				// database returns.
				string sql="select CODE,NAME from S10103 order by CODE asc";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"Nation");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
		#region 绑定常住类型
		/// <summary>
		/// 绑定常住类型
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNCZLXBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select CODE,NAME from S10102 order by CODE asc";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"czlx");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
		#region 绑定血型
		/// <summary>
		/// 绑定血型
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNXXBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select CODE,NAME from S10105 order by CODE asc";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"xx");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
		#region 绑定RH血型
		/// <summary>
		/// 绑定RH血型
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNRHYXBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select CODE,NAME from S10106 order by CODE asc";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"rhyx");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
		#region 绑定文化程度
		/// <summary>
		/// 绑定文化程度
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNWHCDBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select CODE,NAME from S10107 order by CODE asc";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"whcd");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion

		#region 绑定职业
		/// <summary>
		/// 绑定职业
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNZHIYEBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select CODE,NAME from S10108 order by CODE asc";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"zhiye");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion

		#region 绑定婚姻
		/// <summary>
		/// 绑定婚姻
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNHUNYINBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select CODE,NAME from S10109 order by CODE asc";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"hunyin");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
		#region 绑定支付方式
		/// <summary>
		/// 绑定支付方式
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNZHIFUFSBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select CODE,NAME from S10110 order by CODE asc";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"zhifu");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
		#region 绑定残疾
		/// <summary>
		/// 绑定残疾
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNCANJIBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select CODE,NAME from S10113 order by CODE asc";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"canji");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
		#region 绑定遗传病史
		/// <summary>
		/// 绑定遗传病史
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNYICHUANBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select CODE,NAME from S10117 order by CODE asc";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"yichuan");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
		#region 绑定暴露史
		/// <summary>
		/// 绑定暴露史
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNBAOLUBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select CODE,NAME from S10112 order by CODE asc";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"baolu");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
			#region 绑定过敏
		/// <summary>
		/// 绑定过敏
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNGUOMIANBind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select CODE,NAME from S10111 order by CODE asc";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"guomian");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
		#region 绑定DACODE


		/// <summary>
		/// 按证件号统计档案数
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet DatasetDNCertBindselect(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				// Returns a single row with one count column rather than a number; a count above
				// zero means a record with this DA_Card already exists.
				string sql="select count(*) from DATABLE where DA_Card=?";
				oda.SelectCommand.CommandText=sql;
				oda.SelectCommand.Parameters.AddWithValue("?",Condition[1]??"");
				oda.Fill(ds,"dacert");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}

		/// <summary>
		/// 绑定机构编码
		/// </summary>
		/// <returns>string</returns>
		public string DatasetDNJGBMreturn(string[] Condition)
		{
			DataSet ds=new DataSet();
			string str="";
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				string sql="select ZJJG from CSHTABLE";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"ZJJG");
				// Reads only the first row of CSHTABLE; an empty table makes Rows[0] throw, and
				// that case, like a NULL value, ends as "".
				str=ds.Tables["ZJJG"].Rows[0][0].ToString().Trim();
			}
			catch
			{
				str="";
			}
			return str;
		}
		#endregion
		#region 绑定医院
		/// <summary>
		/// 绑定医院
		/// </summary>
		/// <returns>string</returns>
		public string MEDhospital(string[] Condition)
		{
			DataSet ds=new DataSet();
			string st="";
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				// Only the row with ID=1 is consulted, so the hospital name must be stored under
				// that ID.
				string sql="select HospitalName from Hospital where ID=1";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"ZJJGa");
				// A missing row throws inside the try and yields "", the same as a connection
				// failure.
				st=ds.Tables["ZJJGa"].Rows[0][0].ToString().Trim();
			}
			catch
			{
				st="";
			}
			return st;
		}
		#endregion

		#region 获取档案编号
		/// <summary>
		/// 获取档案编号
		/// </summary>
		/// <returns>int</returns>
		public int DatasetDNNumberbind(string[] Condition)
		{
			DataSet ds=new DataSet();
			int st=0;
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				// COUNT(DA_NID) counts only non-null DA_NID values, so rows with a NULL number do
				// not make the table count as non-empty.
				string sql="select count(DA_NID) from DATABLE";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"DANID");
				// The count table is the first one filled into ds, so Tables[0] refers to it.
				if(int.Parse(ds.Tables[0].Rows[0][0].ToString().Trim())<1)
				{
					OleDbDataAdapter oda1=new OleDbDataAdapter();
					oda1.SelectCommand=new System.Data.OleDb.OleDbCommand();
					oda1.SelectCommand.Connection=conn;
					// With no numbered records yet, the starting number configured in
					// CSHTABLE.KSDNBH is used as the first DA_NID.
					string sql1="select KSDNBH from CSHTABLE";
					oda1.SelectCommand.CommandText=sql1;
					oda1.Fill(ds,"DNBH");
					// KSDNBH must parse as an int; otherwise the catch returns 0.
					st=int.Parse(ds.Tables["DNBH"].Rows[0][0].ToString().Trim());
				}
				else
				{
					OleDbDataAdapter oda2=new OleDbDataAdapter();
					oda2.SelectCommand=new System.Data.OleDb.OleDbCommand();
					oda2.SelectCommand.Connection=conn;
					// Otherwise the next number is the current maximum plus one: with a highest
					// DA_NID of 1005 the method returns 1006.
					oda2.SelectCommand.CommandText="select max(DA_NID) from DATABLE";
					oda2.Fill(ds,"DANID1");
					st=int.Parse(ds.Tables["DANID1"].Rows[0][0].ToString().Trim());
					// Both reads and the increment happen without any lock or transaction, so two
					// callers running at once can get the same number.
					st=st+1;

				}
				return st;
			}
			catch
			{
				// 0 is the failure value; a successful call returns either KSDNBH or a maximum
				// plus one.
				st=0;
			}
			return st;
		}
		#endregion

		#region 插入个人基本信息
		/// <summary>
		/// 插入个人基本信息
		/// </summary>
		/// <param name="Condition"></param>
		/// <returns>int</returns>
		public int InsertDNpersoninfo(string[] Condition)
		{
			// Returns 0 when the row was inserted and 1 on any error.
			int erro=0;
			try
			{
				using System.Data.OleDb.OleDbConnection conn=new System.Data.OleDb.OleDbConnection(Condition[0]);
				// 34 columns are listed and 34 placeholders follow; the two lists must keep the
				// same length and order, because values are bound by position.
				string sqlD="insert into DATABLE(DA_ID,DA_NID,DA_Card,DA_Name,DA_Name1,DA_Sex,DA_NHID,"
					+"DA_YBID,DA_OBD,DA_Tel,DA_Address,"
					+"DA_Addressnow,DA_Cun,DA_ZRDoctor,DA_JDPerson,DA_Datetime,"
					+"DA_GZDW,DA_LXName,DA_LXTel,DA_CZLX,DA_Nation,"
					+"DA_XX,DA_RHXX,DA_WHCD,DA_ZY,DA_HY,"
					+"DA_YLFY,DA_YWGM,DA_BLS,DA_JWS,DA_JZS,"
					+"DA_YCS,DA_CJQK,DA_SHHJ) values ("
					+"?,?,?,?,?,?,?,?,?,?,"
					+"?,?,?,?,?,?,?,?,?,?,"
					+"?,?,?,?,?,?,?,?,?,?,"
					+"?,?,?,?)";
				System.Data.OleDb.OleDbCommand cmd=new System.Data.OleDb.OleDbCommand(sqlD,conn);
				// Condition[1] through Condition[34] fill the columns in the order listed, DA_ID
				// first and DA_SHHJ last; an array shorter than 35 elements throws and the method
				// returns 1.
				for(int i=1;i<=34;i++)
				{
					// Every value is bound as a string, and a null element becomes ""; conversion
					// to each column's type is left to the database.
					cmd.Parameters.AddWithValue("?",Condition[i]??"");
				}
				// Unlike the adapter-based reads, ExecuteNonQuery needs an open connection, so it
				// is opened explicitly here; the using declaration disposes it when the try block
				// is left, including on an exception.
				conn.Open();
				cmd.ExecuteNonQuery();
				conn.Close();
				erro=0;
				return erro;
			}
			catch
			{
				// Any failure, from opening the connection to a rejected row, gives the same
				// result 1.
				erro=1;			
			}
			return erro;	
		}
		#endregion

		#region 绑定疾病
		/// <summary>
		/// 绑定疾病
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet BindDNJB(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				// Only LAYERS='3' rows are searched, most frequent first by PL; JBMC is the first
				// column and JBBM the second.
				string sql="select JBMC,JBBM from JBBM where LAYERS='3' and PYBM like ? order by PL desc";
				oda.SelectCommand.CommandText=sql;
				// The value is passed to LIKE unchanged, so any wildcard characters must already
				// be part of Condition[1].
				oda.SelectCommand.Parameters.AddWithValue("?",Condition[1]??"");
				oda.Fill(ds,"jb");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
		#region 绑定记账明细
		/// <summary>
		/// 绑定记账明细
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet JZBDbind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				// The bounds are parsed with the current culture and re-emitted in invariant
				// yyyy-MM-dd HH:mm:ss form, so the SQL text does not depend on the machine's date
				// format.
				DateTime Ksrq=DateTime.Parse(Condition[1]);
				DateTime jsrq=DateTime.Parse(Condition[2]);
				// Dates go into the SQL as #...# literals, and BETWEEN includes both ends; a bound
				// given without a time parses to 00:00:00, so an end bound without a time stops at
				// the start of that day. Leibei '0' is shown as 支出 and any other value as 收入. The
				// raw Book and BookDetail IDs come after the display columns.
				string sql="select a.ID as ID,(select Name from class where ID=a.Book) as 主科目,(select Context from Bookdetail where ID=a.BookDetail) as 次科目" 
						  +",a.Context as 内容,a.BMoney as 金额,iif(a.Leibei='0','支出','收入') as 收支,a.Datatime as 时间" 
						  +",a.Remark as 备注,a.Book,a.BookDetail from Familyaccount a where a.Datatime between #"+Ksrq.ToString("yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture)+"# and #"+jsrq.ToString("yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture)+"#";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds);
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		/// <summary>
		/// 统计表绑定
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet TJBBbind(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				DateTime Ksrq=DateTime.Parse(Condition[1]);
				DateTime jsrq=DateTime.Parse(Condition[2]);
				// Totals BMoney per main subject in the range, with no Leibei filter, so expense
				// and income rows of one Book are added into the same sum.
				string sql="select (select Name from class where ID=a.Book) as 主科目,sum(a.BMoney) as 金额,a.Book from Familyaccount a"
					     +" where a.Datatime between #"+Ksrq.ToString("yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture)+"# and #"+jsrq.ToString("yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture)+"# group by a.Book";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds);
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		/// <summary>
		/// 统计表绑定
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet TJBBbinda(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				DateTime Ksrq=DateTime.Parse(Condition[1]);
				DateTime jsrq=DateTime.Parse(Condition[2]);
				// Same range as above, narrowed to one main subject and grouped by sub-subject;
				// int.Parse means only an integer Book ID reaches the SQL, and anything else
				// throws and returns null.
				string sql="select (select Context from Bookdetail where ID=a.BookDetail) as 次科目,sum(a.BMoney) as 金额,a.BookDetail from Familyaccount a"
					+" where a.Datatime between #"+Ksrq.ToString("yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture)+"# and #"+jsrq.ToString("yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture)+"# and a.Book="+int.Parse(Condition[3])+" group by a.BookDetail";
				oda.SelectCommand.CommandText=sql;
				// The result is in the "cbind" table rather than "Table".
				oda.Fill(ds,"cbind");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		/// <summary>
		/// 统计表绑定
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet TJBBbindselect(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				DateTime Ksrq=DateTime.Parse(Condition[1]);
				DateTime jsrq=DateTime.Parse(Condition[2]);
				// Lists the individual entries of one sub-subject (Condition[3]) within the range,
				// in the "mxbind" table, with the same column labels as the detail list but
				// without the raw IDs.
				string sql="select a.ID as ID,(select Name from class where ID=a.Book) as 主科目,(select Context from Bookdetail where ID=a.BookDetail) as 次科目" 
						   +",a.Context as 内容,a.BMoney as 金额,iif(a.Leibei='0','支出','收入') as 收支,a.Datatime as 时间" 
						   +",a.Remark as 备注 from Familyaccount a where a.Datatime between #"+Ksrq.ToString("yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture)+"# and #"+jsrq.ToString("yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture)+"# and a.BookDetail="+int.Parse(Condition[3]);
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"mxbind");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		/// <summary>
		/// 科目设置
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet Datasetzkmszbd(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;

				// Each sub-subject row gets its main-subject name through a lookup on class by
				// BookID.
				string sql="select a.ID as 序号,(select Name from class where ID=a.BookID) as 主科目,a.Context as 次科目 from Bookdetail a";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds);
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		public int zkmid(string[] Condition)
		{
			int st=0;
			System.Data.DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;

				// Condition[1] is a Bookdetail ID; the result is the ID of its main subject, or 0
				// if it is not found, not an integer, or the query fails.
				string sql="select BookID from Bookdetail where ID="+int.Parse(Condition[1]);
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds);
				st=int.Parse(ds.Tables[0].Rows[0][0].ToString().Trim());
			}
			catch
			{
				st=0;
			}
			return st;
		}
		public string[] shoufeizhichu(string[] Condition)
		{
			string[] mar=new string[3];
			// The three totals start at zero so a type with no rows reports 0.
			decimal zhichu=0;
			decimal shouru=0;
			decimal shouzhi=0; 
			System.Data.DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;

				// SUM over no matching rows gives NULL, which ToString turns into "" and the check
				// below maps to 0.
				string sql="select sum(BMoney) from Familyaccount where Leibei='0'";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"zhichu");
				if(ds.Tables["zhichu"].Rows[0][0].ToString().Trim()==null || ds.Tables["zhichu"].Rows[0][0].ToString().Trim()=="")
				{
					zhichu=0;
				}
				else
				{
					zhichu=decimal.Parse(ds.Tables["zhichu"].Rows[0][0].ToString().Trim());
				}
				OleDbDataAdapter oda1=new OleDbDataAdapter();
				oda1.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda1.SelectCommand.Connection=conn;

				string sql1="select sum(BMoney) from Familyaccount where Leibei='1'";
				oda1.SelectCommand.CommandText=sql1;
				oda1.Fill(ds,"shouru");
				if(ds.Tables["shouru"].Rows[0][0].ToString().Trim()==null || ds.Tables["shouru"].Rows[0][0].ToString().Trim()=="")
				{
					shouru=0;
				}
				else
				{
					shouru=decimal.Parse(ds.Tables["shouru"].Rows[0][0].ToString().Trim());
				}
				// Example: income 500 and expense 320 give a balance of 180.
				shouzhi=shouru-zhichu;
				// The array order is income, expense, balance, each as a decimal string in the
				// current culture.
				mar[0]=shouru.ToString().Trim();
				mar[1]=zhichu.ToString().Trim();
				mar[2]=shouzhi.ToString().Trim();
			}
			catch
			{
				// A failure returns null rather than a partly filled array.
				mar=null;
			}
			return mar;
		}
		public string returnzkmid(string[] Condition)
		{
			string st="";
			System.Data.DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;

				// Condition[1] must be an integer class ID; the result is that subject's Name, or
				// "" if it is missing or anything fails.
				string sql="select Name from class where ID="+int.Parse(Condition[1]);
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds);
				st=ds.Tables[0].Rows[0][0].ToString().Trim();
			}
			catch
			{
				st="";
			}
			return st;
		}
		/// <summary>
		/// 获取用户名称
		/// </summary>
		/// <returns>string</returns>
		public string returnname(string[] Condition)
		{
			string st="";
			System.Data.DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				// Condition[1] is the user ID; an unknown ID leaves no row, Rows[0] throws, and ""
				// is returned.
				string sql="select U_NAME from USERS where U_ID=?";
				oda.SelectCommand.CommandText=sql;
				oda.SelectCommand.Parameters.AddWithValue("?",Condition[1]??"");
				oda.Fill(ds);
				st=ds.Tables[0].Rows[0][0].ToString().Trim();
			}
			catch
			{
				st="";
			}
			return st;
		}
		#endregion
		#region 判断密码
		/// <summary>
		/// 用户密码检测
		/// </summary>
		/// <returns>int</returns>
		public int HISreturnPWD(string[] Condition)
		{
			int erro=0;
			System.Data.DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				// The user ID is bound first and the password second, matching the placeholder
				// order.
				string sql="select count(*) from USERS where U_ID=? and U_PWD=?";
				oda.SelectCommand.CommandText=sql;
				oda.SelectCommand.Parameters.AddWithValue("?",Condition[1]??"");
				oda.SelectCommand.Parameters.AddWithValue("?",Condition[2]??"");
				oda.Fill(ds);
				// The result is the number of matching USERS rows, so 0 means no match and also
				// stands for any error.
				erro=int.Parse(ds.Tables[0].Rows[0][0].ToString().Trim());
			}
			catch
			{
				erro=0;
			}
			return erro;
		}
		#endregion
		#region 绑定用户
		/// <summary>
		/// 绑定用户
		/// </summary>
		/// <returns>DataSet</returns>
		public DataSet Userband(string[] Condition)
		{
			DataSet ds=new DataSet();
			try
			{
				OleDbConnection conn=new OleDbConnection(Condition[0]);
				OleDbDataAdapter oda=new OleDbDataAdapter();
				oda.SelectCommand=new System.Data.OleDb.OleDbCommand();
				oda.SelectCommand.Connection=conn;
				// U_ROLE '1' is labelled 系统管理员 and every other value 业务操作员; the rows go into the
				// "userbanding" table.
				string sql="select U_ID as 用户ID,U_NAME as 用户名称,iif(U_ROLE='1','系统管理员','业务操作员') " 
						  +" as 用户角色,U_BZ as 备注 from USERS";
				oda.SelectCommand.CommandText=sql;
				oda.Fill(ds,"userbanding");
			}
			catch
			{
				ds=null;
			}
			return ds;
		}
		#endregion
	}
}
