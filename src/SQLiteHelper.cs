/*
 * Holds one SQLite connection, opened by the constructor and closed by CloseConnection, and runs
 * every statement through ExecuteQuery. The helpers build CREATE, INSERT, UPDATE, SELECT and ALTER
 * text from the names they are given. They bind the values as parameters @p0, @p1 and on, in list
 * order. Each new query closes the reader returned before it, so a result must be read before the
 * next statement runs.
 */
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

/// <summary>
/// One open connection to the save file. The SQL built here takes its values as parameters; table,
/// column and operator names come from the code. SQL handed in whole runs as it is.
/// </summary>
public class SQLiteHelper
{
    private SqliteConnection dbConnection;
    private SqliteCommand dbCommand;
    private SqliteDataReader dataReader;

    public SQLiteHelper(string connectionString)
    {
        dbConnection = new SqliteConnection(connectionString);
        dbConnection.Open();
    }

    public SqliteDataReader ExecuteQuery(string queryString, IList<string> values = null)
    {
        if (dataReader != null) dataReader.Close();
        dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandText = queryString;
        for (int i = 0; values != null && i < values.Count; i++)
        {
            // Parameter i is named "@p" + i, which is the name the builders below write into their
            // SQL; a null values list adds no parameters.
            dbCommand.Parameters.AddWithValue("@p" + i, values[i]);
        }
        // Every statement, INSERT, UPDATE, CREATE and ALTER included, runs through ExecuteReader,
        // which executes it; for those the returned reader has no rows.
        dataReader = dbCommand.ExecuteReader();
        return dataReader;
    }

    public void CloseConnection()
    {
        if (dataReader != null) dataReader.Close();
        if (dbCommand != null) dbCommand.Dispose();
        dbConnection.Close();
    }

    public SqliteDataReader SelectWhitchSql(string sql) { return ExecuteQuery(sql); }
    public SqliteDataReader UpdateWhitchSql(string sql) { return ExecuteQuery(sql); }
    public SqliteDataReader InsertWhichSql(string sql) { return ExecuteQuery(sql); }

    public SqliteDataReader ReadFullTable(string tableName)
    {
        return ExecuteQuery("SELECT * FROM " + tableName);
    }

    public SqliteDataReader CreateTable(string tableName, string[] colNames, string[] colTypes)
    {
        var cols = new List<string>();
        for (int i = 0; i < colNames.Length; i++) cols.Add(colNames[i] + " " + colTypes[i]);
        // Example: colNames {"id","IsAdd"} with colTypes {"int","int"} give CREATE TABLE IF NOT
        // EXISTS HelpTimes (id int, IsAdd int); colTypes needs at least as many entries as
        // colNames.
        return ExecuteQuery("CREATE TABLE IF NOT EXISTS " + tableName + " (" + string.Join(", ", cols) + ")");
    }

    public SqliteDataReader InsertValues(string tableName, string[] values)
    {
        var slots = new List<string>();
        // Each value gets one slot, matched to the table's columns in order: three values give
        // VALUES (@p0, @p1, @p2).
        for (int i = 0; i < values.Length; i++) slots.Add("@p" + i);
        return ExecuteQuery("INSERT INTO " + tableName + " VALUES (" + string.Join(", ", slots) + ")", values);
    }

    /// <summary>
    /// Sets colNames to colValues on the rows where key operation value holds.
    /// </summary>
    public SqliteDataReader UpdateValues(string tableName, string[] colNames, string[] colValues, string key, string operation, string value)
    {
        var sets = new List<string>();
        var values = new List<string>(colValues);
        for (int i = 0; i < colNames.Length; i++) sets.Add(colNames[i] + " = @p" + i);
        values.Add(value);
        // The WHERE value is appended after colValues, so its slot number equals colNames.Length:
        // colNames {a, b} give SET a = @p0, b = @p1 WHERE key op @p2.
        return ExecuteQuery("UPDATE " + tableName + " SET " + string.Join(", ", sets) + " WHERE " + key + " " + operation + " @p" + colNames.Length, values);
    }

    /// <summary>
    /// Selects items from the rows where every colNames[i] operations[i] colValues[i] holds.
    /// </summary>
    public SqliteDataReader ReadTable(string tableName, string[] items, string[] colNames, string[] operations, string[] colValues)
    {
        var wheres = new List<string>();
        for (int i = 0; i < colNames.Length; i++) wheres.Add(colNames[i] + " " + operations[i] + " @p" + i);
        // With no colNames the WHERE clause is left out and every row is read.
        return ExecuteQuery("SELECT " + string.Join(", ", items) + " FROM " + tableName + (wheres.Count > 0 ? " WHERE " + string.Join(" AND ", wheres) : ""), colValues);
    }

    public SqliteDataReader AlterValues(string tableName, string colName, string colType)
    {
        return ExecuteQuery("ALTER TABLE " + tableName + " ADD COLUMN " + colName + " " + colType);
    }
}
