#:project ../src/DataBaseLayer.csproj
var db = new DataBaseLayer.SQLConnection();
db.OpenConnection(args[0]);
Console.WriteLine($"Connection: {db.objConnection.State}");
db.CreateTransaction();
Console.WriteLine($"Transaction set: {db.objTransaction != null}");
db.objTransaction?.Commit();
db.CreateTransaction();
db.CloseConnection();
Console.WriteLine($"After close, transaction null: {db.objTransaction == null}, connection null: {db.objConnection == null}");
