using FSLib.Reflection.Data;
using FSLib.Web.SqlHelper.SQLBuilder;
using Xunit;

public class SqlTests
{
    public class User
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    [Fact]
    public void InsertFromObjectQuotesStringsByTheUpdateRules()
    {
        string sql = DataReaderFillPropertyHelper.CreateSqlStateFromObject(new User { Id = 3, Name = "O'Neil" }, "users");
        Assert.Equal("INSERT INTO [users] ([Id],[Name]) VALUES (3,'O''Neil')", sql);
    }
}
