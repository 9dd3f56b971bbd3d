/*
 * Keeps two SaveData objects in memory, progress and settings, and stores them as binary files per
 * numbered save slot under Application.persistentDataPath; it registers itself in
 * ServiceLocator.Save. Awake loads both from defaultSlot, or starts each one empty when its file
 * is missing. The typed Set and Get methods change only memory unless asked to write. Writes go to
 * currentSlot, which changes only when a load succeeds.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveService : MonoBehaviour, ISaveService
{
	public string progressFilename;
	public string settingsFilename;

	/// <summary>
	/// Must lie between 1 and maxSlot for the startup load to go through, since IsSlotValid rejects
	/// other slots.
	/// </summary>
	public int defaultSlot = 1;

	/// <summary>
	/// Slots run from 1 to this value inclusive; DeleteAllDataFromDisk walks that range.
	/// </summary>
	private int maxSlot = 3;
	private int currentSlot;

	private SaveData sessionProgress = new SaveData();
	private SaveData sessionSettings = new SaveData();

	public void Awake()
	{
		ConnectToServiceLocator();
		InitializeSessionData(); // actually just loads data
	}

	private void ConnectToServiceLocator(){
		ServiceLocator.Save = this;
	}

	private void InitializeSessionData()
	{
		if (DoesFileExist(defaultSlot, DataFileType.Progress))
			LoadSessionDataFromDisk(defaultSlot, DataFileType.Progress);
		else
			SetSessionDataToDefault(DataFileType.Progress);

		if (DoesFileExist(defaultSlot, DataFileType.Settings))
			LoadSessionDataFromDisk(defaultSlot, DataFileType.Settings);
		else
			SetSessionDataToDefault(DataFileType.Settings);

		// Set even when neither file existed, so the first write lands in the default slot.
		currentSlot = defaultSlot;
	}

	/// <summary>
	/// The value stays in memory until writeImmediately or a later write call saves the whole
	/// object for that type to currentSlot.
	/// </summary>
	public void SetBool(Savekey key, bool value, DataFileType dataType, bool writeImmediately = false)
	{
		switch (dataType)
		{
			case DataFileType.Progress:
				sessionProgress.SetBool(key, value);
				break;
			case DataFileType.Settings:
				sessionSettings.SetBool(key, value);
				break;
		}

		if (writeImmediately)
			WriteSessionForCurrentSlotToDisk(dataType);
	}

	public void SetInt(Savekey key, int value, DataFileType dataType, bool writeImmediately = false)
	{
		switch (dataType)
		{
			case DataFileType.Progress:
				sessionProgress.SetInt(key, value);
				break;
			case DataFileType.Settings:
				sessionSettings.SetInt(key, value);
				break;
		}

		if (writeImmediately)
			WriteSessionForCurrentSlotToDisk(dataType);
	}

	public void SetFloat(Savekey key, float value, DataFileType dataType, bool writeImmediately = false)
	{
		switch (dataType)
		{
			case DataFileType.Progress:
				sessionProgress.SetFloat(key, value);
				break;
			case DataFileType.Settings:
				sessionSettings.SetFloat(key, value);
				break;
		}

		if (writeImmediately)
			WriteSessionForCurrentSlotToDisk(dataType);
	}

	/// <summary>
	/// Checks progress first, then settings, and does not report which one holds the key.
	/// </summary>
	public bool DoesSavekeyExist(Savekey key)
	{
		if ( sessionProgress.DoesSavekeyExist(key) )
			return true;
		if ( sessionSettings.DoesSavekeyExist(key) )
			return true;

		return false;
	}

	/// <summary>
	/// An unknown dataType logs an error and returns false; GetInt and GetFloat do the same and
	/// return 0.
	/// </summary>
	public bool GetBool(Savekey key, DataFileType dataType)
	{
		switch (dataType)
		{
			case DataFileType.Progress:
				return sessionProgress.GetBool(key);
			case DataFileType.Settings:
				return sessionSettings.GetBool(key);
		}
		Debug.LogError("Data Type not found for GetBool()");
		return false;
	}

	public int GetInt(Savekey key, DataFileType dataType)
	{
		switch (dataType)
		{
			case DataFileType.Progress:
				return sessionProgress.GetInt(key);
			case DataFileType.Settings:
				return sessionSettings.GetInt(key);
		}
		Debug.LogError("Data Type not found for GetInt()");
		return 0;
	}

	public float GetFloat(Savekey key, DataFileType dataType)
	{
		switch (dataType)
		{
			case DataFileType.Progress:
				return sessionProgress.GetFloat(key);
			case DataFileType.Settings:
				return sessionSettings.GetFloat(key);
		}
		Debug.LogError("Data Type not found for GetFloat()");
		return 0;
	}

	public void LoadSessionDataFromDisk(int slot, DataFileType dataType)
	{
		if (!IsSlotValid(slot)) return;

		string filePath = GetPathBySlotAndType(slot, dataType);
		// A missing file or a failed read leaves both the session data and currentSlot unchanged;
		// only a successful read switches currentSlot to this slot.
		if (File.Exists(filePath))
		{

			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Binder = new SaveDataBinder();
			SaveData tempData;
			try
			{
				using (FileStream file = File.OpenRead(filePath))
				{
					file.Position = 0; // iirc it had a warning when I tested this without this.
					tempData = (SaveData)formatter.Deserialize(file);
				}
			}
			catch (Exception e)
			{
				Debug.LogError("Could not load file: '" + filePath + "'. | " + e.Message);
				return;
			}

			switch (dataType)
			{
				case DataFileType.Progress:
					sessionProgress = tempData;
					break;
				case DataFileType.Settings:
					sessionSettings = tempData;
					break;
			}

			currentSlot = slot;
		}
		else
		{
			Debug.LogError("File does not exist: '" + filePath + "'. | Slot: " + slot + " | " + dataType);
		}
	}

	/// <summary>
	/// Writes the whole object for one type and replaces any file at that path; currentSlot is not
	/// changed, so later current-slot writes still go to the earlier slot.
	/// </summary>
	public void WriteSessionToDisk(int slot, DataFileType dataType)
	{
		if (!IsSlotValid(slot)) return;

		string savePath = GetPathBySlotAndType(slot, dataType);

		BinaryFormatter formatter = new BinaryFormatter();
		MemoryStream file = new MemoryStream(); // serialized in memory first, so a failure leaves the old file whole
		file.Position = 0; // prob unneeded
		switch (dataType)
		{
			case DataFileType.Progress:
				formatter.Serialize(file, sessionProgress);
				break;
			case DataFileType.Settings:
				formatter.Serialize(file, sessionSettings);
				break;
		}
		File.WriteAllBytes(savePath, file.ToArray());
	}

	public void WriteSessionForCurrentSlotToDisk(DataFileType dataType)
	{
		WriteSessionToDisk(currentSlot, dataType);
	}

	/// <summary>
	/// Resets memory only; the files on disk stay until they are overwritten or deleted.
	/// </summary>
	public void ClearSessionData(DataFileType dataType)
	{
		SetSessionDataToDefault(dataType);
	}

	public void ClearAllSessionData()
	{
		DataFileType[] allTypes = {DataFileType.Progress, DataFileType.Settings};
		foreach (DataFileType dataType in allTypes)
			SetSessionDataToDefault(dataType);
	}

	public void DeleteDataFromDisk(int slot, DataFileType dataType)
	{
		if (!IsSlotValid(slot)) return;

		string filePath = GetPathBySlotAndType(slot, dataType);
		if (File.Exists(filePath))
		{
			File.Delete(filePath);
		}
	}

	public void DeleteAllDataFromDisk()
	{
		DataFileType[] allTypes = {DataFileType.Progress, DataFileType.Settings};
		foreach (DataFileType dataType in allTypes)
		{
			// Two types times slots 1 to 3 gives six paths; missing files are skipped.
			for (int slot = 1; slot <= maxSlot; slot++)
			{
				string filePath = GetPathBySlotAndType(slot, dataType);
				if (File.Exists(filePath))
				{
					File.Delete(filePath);
				}
			}
		}
	}

	// passing in incorrect data type should never happen unless there is an error in the code
	private void SetSessionDataToDefault(DataFileType dataType)
	{
		switch (dataType)
		{
			case DataFileType.Progress:
				sessionProgress = new SaveData();
				break;
			case DataFileType.Settings:
				sessionSettings = new SaveData();
				break;
		}
	}

	private bool IsSlotValid(int slot)
	{
		if (slot < 1 || slot > maxSlot)
		{
			Debug.LogError("LoadSessionDataFromDisk: invalid slot number: " + slot);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Example: progressFilename "progress" and slot 2 give persistentDataPath + "/progress2.rook".
	/// </summary>
	private string GetPathBySlotAndType(int slot, DataFileType dataType)
	{
		switch (dataType)
		{
			case DataFileType.Progress:
				return Application.persistentDataPath + "/" + progressFilename + slot + ".rook";
			case DataFileType.Settings:
				return Application.persistentDataPath + "/" + settingsFilename + slot + ".rook";
		}
		Debug.LogError("GetFilenameBySlotAndType: invalid data type");
		return "";
	}

	private bool DoesFileExist(int slot, DataFileType dataType)
	{
		return File.Exists( GetPathBySlotAndType(slot, dataType) );
	}
}
