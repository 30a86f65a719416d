// Stand-in for the Windows-only OLE DB provider (System.Data.OleDb and the Jet/ACE engine behind it).
// It hands the work on to SQLite through Microsoft.Data.Sqlite: the Access database named by
// "Data Source=" is a SQLite file here. Only the members that HealthRecord calls are written.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// 数据库连接:打开Data Source所指的SQLite文件,其它键不用
	/// </summary>
	public class OleDbConnection : IDisposable
	{
		internal SqliteConnection conn;

		public OleDbConnection(string connectionString)
		{
			DbConnectionStringBuilder builder=new DbConnectionStringBuilder();
			builder.ConnectionString=connectionString;
			SqliteConnectionStringBuilder sqlite=new SqliteConnectionStringBuilder();
			sqlite.DataSource=builder["Data Source"].ToString();
			conn=new SqliteConnection(sqlite.ToString());
		}

		public void Open()
		{
			conn.Open();
		}

		public void Close()
		{
			conn.Close();
		}

		public void Dispose()
		{
			conn.Dispose();
		}
	}

	/// <summary>
	/// 参数集合:按加入的顺序绑定到?上
	/// </summary>
	public class OleDbParameterCollection
	{
		internal List<object> values=new List<object>();

		public void AddWithValue(string parameterName,object value)
		{
			values.Add(value);
		}
	}

	/// <summary>
	/// 命令:把?换成位置参数,把#日期#换成SQLite的日期文本
	/// </summary>
	public class OleDbCommand
	{
		public OleDbConnection Connection { get; set; }
		public string CommandText { get; set; }
		public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

		public OleDbCommand()
		{
		}

		public OleDbCommand(string cmdText,OleDbConnection connection)
		{
			CommandText=cmdText;
			Connection=connection;
		}

		public int ExecuteNonQuery()
		{
			return ToSqlite().ExecuteNonQuery();
		}

		internal SqliteCommand ToSqlite()
		{
			SqliteCommand cmd=Connection.conn.CreateCommand();
			StringBuilder sql=new StringBuilder();
			string text=CommandText;
			for(int i=0;i<text.Length;i++)
			{
				if(text[i]=='\'')
				{
					int end=text.IndexOf('\'',i+1);
					sql.Append(text,i,end-i+1);
					i=end;
				}
				else if(text[i]=='?')
				{
					string name="@p"+cmd.Parameters.Count;
					cmd.Parameters.AddWithValue(name,Parameters.values[cmd.Parameters.Count]);
					sql.Append(name);
				}
				else if(text[i]=='#')
				{
					int end=text.IndexOf('#',i+1);
					// Jet reads #...# date literals itself, while this stub parses the text with
					// the invariant culture and rewrites it as a quoted yyyy-MM-dd HH:mm:ss string
					// for SQLite.
					DateTime date=DateTime.Parse(text.Substring(i+1,end-i-1),CultureInfo.InvariantCulture);
					sql.Append("'"+date.ToString("yyyy-MM-dd HH:mm:ss",CultureInfo.InvariantCulture)+"'");
					i=end;
				}
				else
				{
					sql.Append(text[i]);
				}
			}
			cmd.CommandText=sql.ToString();
			return cmd;
		}
	}

	/// <summary>
	/// 数据适配器:执行SelectCommand并把结果填进DataSet,需要时自己打开和关闭连接
	/// </summary>
	public class OleDbDataAdapter
	{
		public OleDbCommand SelectCommand { get; set; }

		public int Fill(DataSet dataSet)
		{
			return Fill(dataSet,"Table");
		}

		public int Fill(DataSet dataSet,string srcTable)
		{
			SqliteConnection conn=SelectCommand.Connection.conn;
			bool open=conn.State!=ConnectionState.Open;
			if(open)
			{
				conn.Open();
			}
			try
			{
				using(SqliteDataReader reader=SelectCommand.ToSqlite().ExecuteReader())
				{
					DataTable table=dataSet.Tables.Contains(srcTable)?dataSet.Tables[srcTable]:dataSet.Tables.Add(srcTable);
					for(int i=0;i<reader.FieldCount;i++)
					{
						if(!table.Columns.Contains(reader.GetName(i)))
						{
							// Columns are typed as object and hold whatever SqliteDataReader
							// returns, so integers and counts come back as Int64.
							// OleDbDataAdapter, by contrast, gives each column the data type the
							// provider reports.
							table.Columns.Add(reader.GetName(i),typeof(object));
						}
					}
					int count=0;
					while(reader.Read())
					{
						DataRow row=table.NewRow();
						for(int i=0;i<reader.FieldCount;i++)
						{
							row[reader.GetName(i)]=reader.GetValue(i);
						}
						table.Rows.Add(row);
						count++;
					}
					return count;
				}
			}
			finally
			{
				if(open)
				{
					conn.Close();
				}
			}
		}
	}
}
