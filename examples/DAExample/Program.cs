/*
 * Command-line runner that calls one public DA method by name and prints its result. The method
 * gets a string array whose first entry is an OLE DB connection string for the given database
 * file, followed by the remaining command-line values. A DataSet prints as a tab-separated header
 * and rows per table, a string array prints one item per line, and anything else prints as its
 * text.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using HealthRecord;

namespace DAExample
{
	/// <summary>
	/// 示例:调用DA的一个公开方法并打印结果
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			if(args.Length<2)
			{
				Console.WriteLine("usage: DAExample <database file> <DA method> [values...]");
				return;
			}
			string connstr="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+args[0];
			// A missing file is first built by running each non-blank ';'-separated statement of
			// schema.sql, which is read from beside the executable.
			if(!File.Exists(args[0]))
			{
				OleDbConnection conn=new OleDbConnection(connstr);
				conn.Open();
				foreach(string sql in File.ReadAllText(Path.Combine(AppContext.BaseDirectory,"schema.sql")).Split(';'))
				{
					if(sql.Trim()!="")
					{
						new OleDbCommand(sql,conn).ExecuteNonQuery();
					}
				}
				conn.Close();
			}
			// Example: args {db, M, a, b} gives Condition {connstr, a, b}; with just two args,
			// Condition holds only the connection string.
			string[] Condition=new string[args.Length-1];
			Condition[0]=connstr;
			Array.Copy(args,2,Condition,1,args.Length-2);
			object result=typeof(DA).GetMethod(args[1]).Invoke(new DA(),new object[]{Condition});
			if(result is DataSet)
			{
				foreach(DataTable table in ((DataSet)result).Tables)
				{
					string line="";
					foreach(DataColumn column in table.Columns)
					{
						line+=column.ColumnName+"\t";
					}
					Console.WriteLine(line.TrimEnd());
					foreach(DataRow row in table.Rows)
					{
						Console.WriteLine(string.Join("\t",row.ItemArray));
					}
				}
			}
			else if(result is string[])
			{
				foreach(string item in (string[])result)
				{
					Console.WriteLine(item);
				}
			}
			else
			{
				Console.WriteLine(result??"null");
			}
		}
	}
}
