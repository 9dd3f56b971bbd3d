/// <summary>
/// Keeps typed values under a Savekey in a session for each DataFileType, and loads, writes and
/// deletes those sessions on disk by slot number.
/// </summary>
public interface ISaveService
{
	void SetBool(Savekey key, bool value, DataFileType dataType, bool writeImmediately = false);
	void SetInt(Savekey key, int value, DataFileType dataType, bool writeImmediately = false);
	void SetFloat(Savekey key, float value, DataFileType dataType, bool writeImmediately = false);
	/// <summary>
	/// Takes no DataFileType, unlike the getters.
	/// </summary>
	bool DoesSavekeyExist(Savekey key);
	bool GetBool(Savekey key, DataFileType dataType);
	int GetInt(Savekey key, DataFileType dataType);
	float GetFloat(Savekey key, DataFileType dataType);

	void LoadSessionDataFromDisk(int slot, DataFileType dataType);
	void WriteSessionToDisk(int slot, DataFileType dataType);
	void WriteSessionForCurrentSlotToDisk(DataFileType dataType);
	void ClearSessionData(DataFileType dataType);
	void ClearAllSessionData();
	void DeleteDataFromDisk(int slot, DataFileType dataType);
	void DeleteAllDataFromDisk();
}
