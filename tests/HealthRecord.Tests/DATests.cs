/*
 * xUnit tests that run DA's public methods against a fresh database built from schema.sql and
 * filled through the OleDb classes. xUnit makes a new instance per test, so the constructor and
 * Dispose bracket each test with its own file. Exec runs one statement with positional values on
 * its own connection, and Insert builds on it. Ledger loads a shared set of account rows, and
 * Column reads one column of a result's first table as strings.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using HealthRecord;
using Xunit;

namespace HealthRecord.Tests
{
	/// <summary>
	/// 每个测试用schema.sql建一个新的临时库,经OleDb加入所需的行
	/// </summary>
	public class DATests : IDisposable
	{
		/// <summary>
		/// GetTempFileName creates an empty file; the constructor turns it into the test database
		/// and Dispose deletes it.
		/// </summary>
		string file=Path.GetTempFileName();
		string conn;
		DA da=new DA();

		public DATests()
		{
			conn="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+file;
			foreach(string sql in File.ReadAllText(Path.Combine(AppContext.BaseDirectory,"schema.sql")).Split(';'))
			{
				if(sql.Trim()!="")
				{
					Exec(sql);
				}
			}
		}

		public void Dispose()
		{
			File.Delete(file);
		}

		void Exec(string sql,params object[] values)
		{
			OleDbConnection connection=new OleDbConnection(conn);
			OleDbCommand cmd=new OleDbCommand(sql,connection);
			foreach(object value in values)
			{
				cmd.Parameters.AddWithValue("?",value);
			}
			connection.Open();
			cmd.ExecuteNonQuery();
			connection.Close();
		}

		void Insert(string table,params object[] values)
		{
			// Example: Insert("class",1,"餐饮") runs insert into class values (?,?) with both values
			// bound by position, so values must follow the table's column order.
			Exec("insert into "+table+" values ("+string.Join(",",values.Select(v=>"?"))+")",values);
		}

		static string[] Column(DataSet ds,string name)
		{
			return ds.Tables[0].Rows.Cast<DataRow>().Select(r=>r[name].ToString()).ToArray();
		}

		void Ledger()
		{
			Insert("class",1,"餐饮");
			Insert("class",2,"工资");
			Insert("Bookdetail",1,1,"午餐");
			Insert("Bookdetail",2,1,"晚餐");
			Insert("Bookdetail",3,2,"月薪");
			// The first three rows fall in the first month and the fourth in the second. Rows with
			// "0" are expected as 支出 and "1" as 收入, and the third value matches a Bookdetail ID
			// whose name the ledger tests expect as 次科目.
			Insert("Familyaccount",1,1,1,"面条",12.5,"0",new DateTime(2026,1,5,12,0,0),"");
			Insert("Familyaccount",2,1,2,"饺子",20,"0",new DateTime(2026,1,6,18,0,0),"");
			Insert("Familyaccount",3,2,3,"工资",5000,"1",new DateTime(2026,1,20,9,0,0),"");
			Insert("Familyaccount",4,1,1,"午饭",30,"0",new DateTime(2026,2,3,12,0,0),"");
		}

		[Fact]
		public void AreaCascadeGivesOnlyTheChildrenOfTheParent()
		{
			Insert("S10104","32","江苏","1","");
			Insert("S10104","3201","南京","2","32");
			Insert("S10104","3301","杭州","2","33");
			Insert("S10104","320101","玄武","3","3201");
			Insert("S10104","330101","上城","3","3301");
			// Only the level "1" row is expected first, then only the children of 32 (杭州 belongs
			// to 33), then those of 3201.
			Assert.Equal(new[]{"32"},Column(da.DatasetDNXZBIND(new[]{conn}),"AreaCode"));
			Assert.Equal(new[]{"南京"},Column(da.DatasetDNXZBIND2(new[]{conn,"32"}),"AreaName"));
			Assert.Equal(new[]{"320101"},Column(da.DatasetDNXZBIND3(new[]{conn,"3201"}),"AreaCode"));
		}

		[Fact]
		public void DropDownListsGiveCodesAndNames()
		{
			Func<string[],DataSet>[] binds={da.DatasetDNNationBind,da.DatasetDNCZLXBind,da.DatasetDNXXBind,da.DatasetDNRHYXBind,
				da.DatasetDNWHCDBind,da.DatasetDNZHIYEBind,da.DatasetDNHUNYINBind,da.DatasetDNZHIFUFSBind,da.DatasetDNCANJIBind,
				da.DatasetDNYICHUANBind,da.DatasetDNBAOLUBind,da.DatasetDNGUOMIANBind};
			string[] tables={"S10103","S10102","S10105","S10106","S10107","S10108","S10109","S10110","S10113","S10117","S10112","S10111"};
			for(int i=0;i<binds.Length;i++)
			{
				// 02 goes in before 01, so the expected 01,02 order shows each list is sorted by
				// CODE, not by insertion order.
				Insert(tables[i],"02",tables[i]+"b");
				Insert(tables[i],"01",tables[i]+"a");
				DataSet ds=binds[i](new[]{conn});
				Assert.Equal(new[]{"01","02"},Column(ds,"CODE"));
				Assert.Equal(new[]{tables[i]+"a",tables[i]+"b"},Column(ds,"NAME"));
			}
			Insert("S10101","1","男");
			Insert("ZRDoctor","D1","张医生");
			Insert("JDPERSON","P1","李四");
			Assert.Equal(new[]{"男"},Column(da.DatasetDNSexBind(new[]{conn}),"NAME"));
			Assert.Equal(new[]{"张医生"},Column(da.DatasetDNZRDoctorBind(new[]{conn}),"DOCNAME"));
			Assert.Equal(new[]{"P1"},Column(da.DatasetDNPersonBind(new[]{conn}),"CODE"));
		}

		[Fact]
		public void DuplicateCheckCountsTheArchivesOfACard()
		{
			Exec("insert into DATABLE (DA_ID,DA_Card) values (?,?)","A1","320101");
			Exec("insert into DATABLE (DA_ID,DA_Card) values (?,?)","A2","320101");
			Exec("insert into DATABLE (DA_ID,DA_Card) values (?,?)","A3","330101");
			// The count is a long because the SQLite-backed OleDb classes return integers as
			// Int64.
			Assert.Equal(2L,da.DatasetDNCertBindselect(new[]{conn,"320101"}).Tables[0].Rows[0][0]);
		}

		[Fact]
		public void InstitutionAndHospitalNames()
		{
			// The trailing space in JG001 is expected to be trimmed, and hospital ID 1 is expected
			// although it is inserted after ID 2.
			Insert("CSHTABLE","JG001 ",1000);
			Insert("Hospital",2,"第二医院");
			Insert("Hospital",1,"第一医院");
			Assert.Equal("JG001",da.DatasetDNJGBMreturn(new[]{conn}));
			Assert.Equal("第一医院",da.MEDhospital(new[]{conn}));
		}

		[Fact]
		public void NextArchiveNumberStartsAtKSDNBHThenFollowsTheHighest()
		{
			Insert("CSHTABLE","JG001",1000);
			Assert.Equal(1000,da.DatasetDNNumberbind(new[]{conn}));
			Exec("insert into DATABLE (DA_NID) values (?)",1000);
			Exec("insert into DATABLE (DA_NID) values (?)",1001);
			// After 1000 and 1001 the next number is 1002; deleting 1000 leaves 1001 the highest,
			// so the next number stays 1002.
			Assert.Equal(1002,da.DatasetDNNumberbind(new[]{conn}));
			Exec("delete from DATABLE where DA_NID=?",1000);
			Assert.Equal(1002,da.DatasetDNNumberbind(new[]{conn}));
		}

		[Fact]
		public void InsertPersonInfoSavesTheRow()
		{
			string[] Condition=new string[35];
			Condition[0]=conn;
			for(int i=1;i<=34;i++)
			{
				Condition[i]="v"+i;
			}
			// Entry 3 is the card number that DatasetDNCertBindselect counts afterwards; the other
			// 33 entries are filler.
			Condition[3]="320101";
			Assert.Equal(0,da.InsertDNpersoninfo(Condition));
			Assert.Equal(1L,da.DatasetDNCertBindselect(new[]{conn,"320101"}).Tables[0].Rows[0][0]);
		}

		[Fact]
		public void DiseaseLookUpByPinyinInFrequencyOrder()
		{
			Insert("JBBM","高血压","I10","3","GXY",5);
			Insert("JBBM","感冒","J00","3","GM",9);
			Insert("JBBM","高血压病","I10.1","2","GXYB",7);
			Insert("JBBM","头痛","R51","3","TT",8);
			// G% matches GXY, GM and GXYB, but GXYB (fourth value "2") is expected to be left out.
			// The rest come by the fifth value, descending: 9 before 5.
			Assert.Equal(new[]{"J00","I10"},Column(da.BindDNJB(new[]{conn,"G%"}),"JBBM"));
		}

		[Fact]
		public void LedgerEntriesBetweenTwoDates()
		{
			Ledger();
			DataSet ds=da.JZBDbind(new[]{conn,"2026-01-01","2026-01-31"});
			Assert.Equal(new[]{"1","2","3"},Column(ds,"ID"));
			Assert.Equal(new[]{"餐饮","餐饮","工资"},Column(ds,"主科目"));
			Assert.Equal(new[]{"午餐","晚餐","月薪"},Column(ds,"次科目"));
			Assert.Equal(new[]{"支出","支出","收入"},Column(ds,"收支"));
		}

		[Fact]
		public void LedgerStatisticsSumBySubject()
		{
			Ledger();
			DataSet ds=da.TJBBbind(new[]{conn,"2026-01-01","2026-01-31"});
			Assert.Equal(new[]{"餐饮","工资"},Column(ds,"主科目"));
			// 32.5 is 12.5 + 20 from the first month's class 1 rows; the 30 of the fourth row is
			// outside the range.
			Assert.Equal(new[]{"32.5","5000"},Column(ds,"金额"));
			ds=da.TJBBbinda(new[]{conn,"2026-01-01","2026-01-31","1"});
			Assert.Equal(new[]{"午餐","晚餐"},Column(ds,"次科目"));
			Assert.Equal(new[]{"12.5","20"},Column(ds,"金额"));
			ds=da.TJBBbindselect(new[]{conn,"2026-01-01","2026-02-28","1"});
			// Over both months, "1" keeps the rows whose third value is 1, so 饺子 (third value 2)
			// is dropped, unlike TJBBbinda, where "1" selects class 1.
			Assert.Equal(new[]{"面条","午饭"},Column(ds,"内容"));
		}

		[Fact]
		public void SubjectSettings()
		{
			Ledger();
			Assert.Equal(new[]{"餐饮","餐饮","工资"},Column(da.Datasetzkmszbd(new[]{conn}),"主科目"));
			// Bookdetail row 3 belongs to class 2, and class 2 is named 工资.
			Assert.Equal(2,da.zkmid(new[]{conn,"3"}));
			Assert.Equal("工资",da.returnzkmid(new[]{conn,"2"}));
		}

		[Fact]
		public void TotalsGiveIncomeExpenseAndBalance()
		{
			Ledger();
			// Income is 5000 and expense is 12.5 + 20 + 30 = 62.5 over all rows, with no date
			// range, so the balance is 5000 - 62.5 = 4937.5.
			Assert.Equal(new[]{"5000","62.5","4937.5"},da.shoufeizhichu(new[]{conn}));
		}

		[Fact]
		public void LogInChecksThePasswordAndGivesTheName()
		{
			Insert("USERS","admin","管理员","123","1","");
			Assert.Equal(1,da.HISreturnPWD(new[]{conn,"admin","123"}));
			Assert.Equal("管理员",da.returnname(new[]{conn,"admin"}));
		}

		[Fact]
		public void UserListGivesRoleNames()
		{
			Insert("USERS","admin","管理员","123","1","");
			Insert("USERS","op","操作员","456","2","");
			// Role "1" is expected to show as 系统管理员 and "2" as 业务操作员.
			Assert.Equal(new[]{"系统管理员","业务操作员"},Column(da.Userband(new[]{conn}),"用户角色"));
		}

		[Fact]
		public void WrongPasswordAndUnknownUser()
		{
			Insert("USERS","admin","管理员","123","1","");
			Assert.Equal(0,da.HISreturnPWD(new[]{conn,"admin","12"}));
			// A wrong password gives 0 and an unknown user gives an empty name rather than an
			// exception.
			Assert.Equal("",da.returnname(new[]{conn,"nobody"}));
		}

		[Fact]
		public void InsertPersonInfoWithTooFewValuesWritesNothing()
		{
			// Four entries are far fewer than the 35 a full insert uses; 1 is expected back and
			// the count stays 0.
			Assert.Equal(1,da.InsertDNpersoninfo(new[]{conn,"A1","1","320101"}));
			Assert.Equal(0L,da.DatasetDNCertBindselect(new[]{conn,"320101"}).Tables[0].Rows[0][0]);
		}

		[Fact]
		public void DatabaseWithoutTablesGivesEachCatchValue()
		{
			File.Delete(file);
			file=Path.GetTempFileName();
			string[] Condition=new string[35];
			// The new temp file has no tables, and all 35 entries are "1", so every method gets
			// enough arguments and only the missing tables can make it fall back to its catch
			// value.
			Array.Fill(Condition,"1");
			Condition[0]="Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+file;
			foreach(MethodInfo method in typeof(DA).GetMethods(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly))
			{
				// Expected fallback by return type: "" for string, 1 for InsertDNpersoninfo, 0 for
				// other ints, and null for everything else.
				object expected=method.ReturnType==typeof(string)?"":method.ReturnType==typeof(int)?(object)(method.Name=="InsertDNpersoninfo"?1:0):null;
				Assert.Equal(expected,method.Invoke(da,new object[]{Condition}));
			}
		}
	}
}
