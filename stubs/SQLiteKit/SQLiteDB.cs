// Stand-in for the SQLiteKit plug-in: SQLiteDB and SQLiteQuery hand on to SQLite through SQLitePCLRaw.
using System;
using System.Collections.Generic;
using SQLitePCL;

public class SQLiteDB
{
	internal sqlite3 handle;

	static SQLiteDB()
	{
		Batteries_V2.Init();
	}

	public void Open(string path)
	{
		if (raw.sqlite3_open(path, out handle) != raw.SQLITE_OK)
			throw new Exception("SQLite: can't open " + path);
	}

	public void Close()
	{
		raw.sqlite3_close_v2(handle);
	}
}

// Binds ? parameters in order; reads the current row's columns by name.
public class SQLiteQuery
{
	private readonly SQLiteDB db;
	private readonly sqlite3_stmt stmt;
	private int bindIndex;
	private Dictionary<string, int> columns;

	public SQLiteQuery(SQLiteDB db, string sql)
	{
		this.db = db;
		Check(raw.sqlite3_prepare_v2(db.handle, sql, out stmt));
	}

	public void Bind(int value)
	{
		Check(raw.sqlite3_bind_int(stmt, ++bindIndex, value));
	}

	public void Bind(double value)
	{
		Check(raw.sqlite3_bind_double(stmt, ++bindIndex, value));
	}

	// True while there is a row.
	public bool Step()
	{
		int rc = raw.sqlite3_step(stmt);
		if (rc != raw.SQLITE_ROW && rc != raw.SQLITE_DONE)
			Check(rc);
		return rc == raw.SQLITE_ROW;
	}

	public int GetInteger(string column)
	{
		return raw.sqlite3_column_int(stmt, Column(column));
	}

	public double GetDouble(string column)
	{
		return raw.sqlite3_column_double(stmt, Column(column));
	}

	public string GetString(string column)
	{
		return raw.sqlite3_column_text(stmt, Column(column)).utf8_to_string();
	}

	public void Release()
	{
		stmt.Dispose();
	}

	private int Column(string name)
	{
		if (columns == null)
		{
			columns = new Dictionary<string, int>();
			for (int i = 0; i < raw.sqlite3_column_count(stmt); i++)
				columns.TryAdd(raw.sqlite3_column_name(stmt, i).utf8_to_string(), i);
		}
		return columns[name];
	}

	private void Check(int rc)
	{
		if (rc != raw.SQLITE_OK)
			throw new Exception("SQLite: " + raw.sqlite3_errmsg(db.handle).utf8_to_string());
	}
}
