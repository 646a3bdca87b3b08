using System.Data;
using System.Threading;
using DataBaseLayer;
using Xunit;

public class SQLConnectionTests
{
    const string Server = "Server=127.0.0.1,14331;User ID=sa;Password=x";

    static SQLConnectionTests()
    {
        new Thread(() => TdsServer.Main(new[] { "14331" })) { IsBackground = true }.Start();
    }

    [Fact]
    public void OpenConnectionOpensAndKeepsItsConnection()
    {
        var db = new SQLConnection();
        db.OpenConnection(Server);
        var connection = db.objConnection;
        Assert.Equal(ConnectionState.Open, connection.State);
        db.OpenConnection("Server=127.0.0.1,1");
        Assert.Same(connection, db.objConnection);
    }

    [Fact]
    public void CreateTransactionBeginsOnlyOnAnOpenConnection()
    {
        var db = new SQLConnection();
        db.OpenConnection(Server);
        db.CreateTransaction();
        db.objTransaction.Commit();
        Assert.Null(db.objTransaction.Connection);
        db.objConnection.Close();
        db.CreateTransaction();
        Assert.Null(db.objTransaction);
    }

    [Fact]
    public void CloseConnectionEndsTheTransactionAndResets()
    {
        var db = new SQLConnection();
        db.OpenConnection(Server);
        db.CreateTransaction();
        var transaction = db.objTransaction;
        var connection = db.objConnection;
        db.CloseConnection();
        Assert.Null(db.objTransaction);
        Assert.Null(db.objConnection);
        Assert.Null(transaction.Connection);
        db.OpenConnection(Server);
        Assert.NotSame(connection, db.objConnection);
        Assert.Equal(ConnectionState.Open, db.objConnection.State);
    }

    [Fact]
    public void FailuresAreSwallowed()
    {
        foreach (var connectionString in new[] { "", "Server=127.0.0.1,1;Connect Timeout=2" })
        {
            var db = new SQLConnection();
            db.OpenConnection(connectionString);
            Assert.NotEqual(ConnectionState.Open, db.objConnection.State);
        }
        new SQLConnection().CreateTransaction();
        new SQLConnection().CloseConnection();
    }
}
