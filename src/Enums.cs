/// <summary>
/// Names the values the services key on: aspect ratios that coordinate sets are built for, named
/// screen points, camera roles, languages, text files, save files, save keys and slow-motion
/// effects.
/// </summary>
public enum AspectRatio
{
	/// <summary>
	/// Program builds no coordinate set for Null.
	/// </summary>
	Null,
	FourThree,
	SixteenTen,
	SixteenNine,
	TwoOne,
}

public enum ScreenCoordinate
{
	/// <summary>
	/// These nine match the nine worldSpace fields that Program fills in each coordinate set.
	/// </summary>
	WorldSpaceZero,
	WorldSpaceTop,
	WorldSpaceRight,
	WorldSpaceBottom,
	WorldSpaceLeft,
	WorldSpaceTopRight,
	WorldSpaceBottomRight,
	WorldSpaceBottomLeft,
	WorldSpaceTopLeft,

	TopRightButton,
	BottomRightButton,
	BottomLeftButton,
	TopLeftButton,
	BackButton,

	Lily,
	LilyFace,
	FacingLily,
	LilyInteractable,
	BeyondLilyFace,
	Anna,
	AnnaFace,
	FacingAnna,
	AnnaInteractable,
	BeyondAnnaFace,
}

public enum CameraType
{
	/// <summary>
	/// Program makes one camera per value, in this order, so Main is scene[1] and UI is scene[2].
	/// </summary>
	Main,
	UI,
}

public enum Language
{
	English,
}

public enum TextFileName
{
	/// <summary>
	/// Program.LoadLanguage reads each of these as the value's name plus .json.
	/// </summary>
	Rambler,
	MissionBlurbs,
	OptionsMenu,
	TutorialScript,
	BattleQuips,
	BattleWarnings,
}

public enum DataFileType
{
	Progress,
	Settings,
}

public enum Savekey
{
	MusicVolume,
	Language,
	TutorialComplete,
	MissionsCompleted,
}

public enum SlowmoEffectType
{
	Default,
}
