/*
 * Holds the open game database and reads from it: OpenDatabase must run before the other reads,
 * since each builds its query on the stored handle. User rows go into the shared UserData, and
 * card lookups return one column per card id.
 */
using UnityEngine;

public enum CardType { SMALL, NORMAL, LARGE }

/// <summary>
/// Opens the saved game database and reads the user and the card master data from it.
/// </summary>
public class DatabaseManager : Singleton<DatabaseManager> {
	
	public bool isLocal;
	private SQLiteDB db;
	
	private void Awake()
	{
		// Registers this object as the singleton instance unless one is already set.
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}
	
	public void OpenDatabase()
	{
		if(db != null)
		{
			db.Close();
		}
		db = new SQLiteDB();
		// Any earlier handle is closed first, so calling this again reopens the same file.
		db.Open(Application.persistentDataPath + "/" + GameConstant.DatabaseFileName);
	}
	
	public SQLiteDB GetDB()
	{
		return db;
	}
	
	public void GetUserData()
	{
		SQLiteQuery query = new SQLiteQuery(db,"select * from user_info");
		// Only the first row is used; with no row, UserData keeps its values.
		if(query.Step())
		{
			Singleton<UserData>.Instance.SetUserData(query.GetString("user_name"),query.GetInteger("level"),query.GetInteger("strength"),
				query.GetInteger("current_experience"),query.GetInteger("current_quest"),query.GetInteger("current_battle"),query.GetInteger("number_get_quest"));
		}
		query.Release();
	}
	
	public string GetAssetNameFromCardID(int cardID,CardType type)
	{
		string[] columns = {"small_asset","normal_asset","large_asset"};
		// The enum value picks the column; LARGE is 2, so large_asset.
		return GetCardColumn(columns[(int)type],cardID);
	}
	
	public string GetAssetBundleNameByCardID(int cardID)
	{
		return GetCardColumn("asset_bundle",cardID);
	}
	
	private string GetCardColumn(string column,int cardID)
	{
		SQLiteQuery query = new SQLiteQuery(db,"select " + column + " from m_card where card_id = ?");
		query.Bind(cardID);
		// Null when no card has that id.
		string value = query.Step() ? query.GetString(column) : null;
		query.Release();
		return value;
	}
}
