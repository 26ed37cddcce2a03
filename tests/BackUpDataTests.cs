/*
 * Seeds one inbound order inside the date range and one outside it. Rows are linked to the inside
 * order directly by InNo, through SO_In's SONo and through CLPDetail's OutNo. The tests check that
 * BackUpData copies every linked row into the H_ tables and deletes it from the live ones. They
 * also check that a failing statement leaves both sides unchanged.
 */
using Xunit;
namespace Sys.Tests
{
	[Collection("登录")]
	public class BackUpDataTests
	{
		private static int Count(string sql)
		{
			return int.Parse(LoginFixture.Execute(sql).ToString());
		}

		[Fact]
		public void BackUpDataMovesOrdersInRangeToHistory()
		{
			LoginFixture.Execute("insert into InOrder (InNo, WHCode, InDate) values ('I1', 'A', '2020-03-01'), ('I2', 'A', '2021-01-01')");
			LoginFixture.Execute("insert into InDetail (InNo, ItemNo) values ('I1', 1), ('I1', 2), ('I2', 1)");
			// The receive order reaches I1 only through SO_In's SONo, and the outbound order only
			// through CLPDetail's InNo.
			LoginFixture.Execute("insert into SO_In (SONo, InNo) values ('S1', 'I1')");
			LoginFixture.Execute("insert into ReceiveOrder (ReceiveNo, SONo, WHCode) values ('R1', 'S1', 'A')");
			LoginFixture.Execute("insert into ReceiveDetail (ReceiveNo, ItemNo) values ('R1', 1)");
			LoginFixture.Execute("insert into OutOrder (OutNo, WHCode) values ('O1', 'A')");
			LoginFixture.Execute("insert into CLPDetail (OutNo, InNo) values ('O1', 'I1')");

			Assert.True(new Function().BackUpData(LoginFixture.Connection(), "2020-01-01", "2020-12-31"));

			Assert.Equal(1, Count("select count(*) from H_InOrder where InNo = 'I1'"));
			Assert.Equal(2, Count("select count(*) from H_InDetail where InNo = 'I1'"));
			Assert.Equal(1, Count("select count(*) from H_SO_In where InNo = 'I1'"));
			Assert.Equal(1, Count("select count(*) from H_ReceiveOrder where ReceiveNo = 'R1'"));
			Assert.Equal(1, Count("select count(*) from H_ReceiveDetail where ReceiveNo = 'R1'"));
			Assert.Equal(1, Count("select count(*) from H_OutOrder where OutNo = 'O1'"));
			Assert.Equal(1, Count("select count(*) from H_CLPDetail where OutNo = 'O1'"));
			// Summing every live count in one query checks all seven source tables at once; 0
			// means no linked row stayed behind.
			Assert.Equal(0, Count("select (select count(*) from InOrder where InNo = 'I1') + (select count(*) from InDetail where InNo = 'I1')"
				+ " + (select count(*) from SO_In where InNo = 'I1') + (select count(*) from ReceiveOrder where ReceiveNo = 'R1')"
				+ " + (select count(*) from ReceiveDetail where ReceiveNo = 'R1') + (select count(*) from OutOrder where OutNo = 'O1')"
				+ " + (select count(*) from CLPDetail where OutNo = 'O1')"));
			// I2, dated outside the range, keeps its order and its one detail row, two in all, and
			// gets no copy.
			Assert.Equal(2, Count("select (select count(*) from InOrder where InNo = 'I2') + (select count(*) from InDetail where InNo = 'I2')"));
			Assert.Equal(0, Count("select count(*) from H_InOrder where InNo = 'I2'"));
		}

		[Fact]
		public void BackUpDataRollsBackWhenAStatementFails()
		{
			LoginFixture.Execute("insert into InOrder (InNo, WHCode, InDate) values ('I3', 'A', '2019-05-01')");
			LoginFixture.Execute("insert into InDetail (InNo, ItemNo) values ('I3', 1)");
			LoginFixture.Execute("insert into OutOrder (OutNo, WHCode) values ('O3', 'A')");
			LoginFixture.Execute("insert into CLPDetail (OutNo, InNo) values ('O3', 'I3')");
			// An H_InOrder row for I3 already exists, so backing I3 up makes one statement fail.
			LoginFixture.Execute("insert into H_InOrder (InNo, WHCode, InDate) values ('I3', 'A', '2019-05-01')");

			Assert.False(new Function().BackUpData(LoginFixture.Connection(), "2019-01-01", "2019-12-31"));

			// All four live rows remain and none of the linked H_ copies exist, so no statement's
			// work is kept, whatever order they run in.
			Assert.Equal(4, Count("select (select count(*) from InOrder where InNo = 'I3') + (select count(*) from InDetail where InNo = 'I3')"
				+ " + (select count(*) from OutOrder where OutNo = 'O3') + (select count(*) from CLPDetail where OutNo = 'O3')"));
			Assert.Equal(0, Count("select (select count(*) from H_OutOrder where OutNo = 'O3') + (select count(*) from H_CLPDetail where OutNo = 'O3') + (select count(*) from H_InDetail where InNo = 'I3')"));
		}
	}
}
