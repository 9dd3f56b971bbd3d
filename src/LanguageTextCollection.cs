/*
 * Holds one language's text files as TextAssets and, once LoadJobjects has run, their parsed JSON
 * objects, which callers read by file kind and key. UnloadJobjects drops the parsed objects but
 * keeps the assets, so LoadJobjects can parse them again.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

// ENCAPSULATION OF LANGUAGE JOBJECTS
[System.Serializable]
public class LanguageTextCollection
{
	public string       name;
	public Language     language;

	public TextAsset	ramblerFile,
						missionBlurbFile,
						optionsMenuFile,
						tutorialScriptFile,
						battleQuipsFile,
						battleWarningsFile;

	private JObject		ramblerJobject,
						missionBlurbJobject,
						optionsMenuJobject,
						tutorialScriptJobject,
						battleQuipsJobject,
						battleWarningsJobject;

	/// <summary>
	/// Returns null before LoadJobjects, after UnloadJobjects, or for a filename with no case.
	/// </summary>
	public JObject GetJobject(TextFileName filename)
	{
		switch (filename)
		{
			case TextFileName.Rambler:       return ramblerJobject;
			case TextFileName.MissionBlurbs: return missionBlurbJobject;
			case TextFileName.OptionsMenu:   return optionsMenuJobject;
			case TextFileName.TutorialScript:return tutorialScriptJobject;
			case TextFileName.BattleQuips:   return battleQuipsJobject;
			case TextFileName.BattleWarnings:return battleWarningsJobject;
		}
		return null;
	}

	/// <summary>
	/// Needs the object loaded first; a missing textCode yields null from the JObject indexer, so
	/// the ToString call then throws.
	/// </summary>
	public string GetStringFromJobject(string textCode, TextFileName filename)
	{
		return GetJobject(filename)[textCode].ToString();
	}

	/// <summary>
	/// Each file must be assigned and hold a JSON object. If one parse throws, the objects parsed
	/// before it stay set and the later fields keep their old values.
	/// </summary>
	public void LoadJobjects()
	{
		// parse
		ramblerJobject = JObject.Parse(ramblerFile.ToString());
		missionBlurbJobject = JObject.Parse(missionBlurbFile.ToString()); 
		optionsMenuJobject = JObject.Parse(optionsMenuFile.ToString());
		tutorialScriptJobject = JObject.Parse(tutorialScriptFile.ToString());
		battleQuipsJobject = JObject.Parse(battleQuipsFile.ToString());
		battleWarningsJobject = JObject.Parse(battleWarningsFile.ToString());
	}

	public void UnloadJobjects()
	{
		ramblerJobject = null;
		missionBlurbJobject = null;
		optionsMenuJobject = null;
		tutorialScriptJobject = null;
		battleQuipsJobject = null;
		battleWarningsJobject = null;
	}
}
