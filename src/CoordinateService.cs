/*
 * Picks world positions for the current screen shape and serves them to other code, registering
 * itself in ServiceLocator.Coordinate. In Awake it reads the screen size once, maps the
 * width-to-height fraction to an AspectRatio band, and selects the first CoordinateSet with that
 * ratio. GetCoordinate and GetCameraSize then read only from that chosen set. Because the choice
 * is made in Awake, components such as the camera service can query it from their Start. With
 * enableTestGizmos on, it marks every defined coordinate with a prefab instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoordinateService : MonoBehaviour, ICoordinateService
{
	public bool enableTestGizmos;
	public GameObject testGizmoPrefab;

	/// <summary>
	/// Needs one entry for each ratio GetRatioByFraction can return (FourThree, SixteenTen,
	/// SixteenNine, TwoOne); when several share a ratio, the first one is used.
	/// </summary>
	public List<CoordinateSet> coordinateSets;

	/// <summary>
	/// World positions for one aspect ratio, filled in through serialization; GetCoordinate maps
	/// each ScreenCoordinate value to one of these fields.
	/// </summary>
	[System.Serializable]
	public class CoordinateSet
	{
		public AspectRatio ratio;
		public float       ppCameraSize; // Orthographic size of camera for pixel perfect, i.e. 1:1 Pixels-to-units

		public Vector3     worldSpaceZero;
		public Vector3     worldSpaceTop;
		public Vector3     worldSpaceRight;
		public Vector3     worldSpaceBottom;
		public Vector3     worldSpaceLeft;
		public Vector3     worldSpaceTopRight;
		public Vector3     worldSpaceBottomRight;
		public Vector3     worldSpaceBottomLeft;
		public Vector3     worldSpaceTopLeft;

		public Vector3     topRightButton;
		public Vector3     bottomRightButton;
		public Vector3     bottomLeftButton;
		public Vector3     topLeftButton;
		public Vector3     backButton;

		public Vector3     lily;
		public Vector3     lilyFace;
		public Vector3     facingLily;
		public Vector3     lilyInteractable;
		public Vector3     beyondLilyFace;
	
		public Vector3     anna;
		public Vector3     annaFace;
		public Vector3     facingAnna;
		public Vector3     annaInteractable;
		public Vector3     beyondAnnaFace;
	}

	/// <summary>
	/// Set once in Awake from Screen at that moment; no shown code recomputes them after a resize.
	/// </summary>
	private float currentHeight;
	private float currentWidth;
	private float currentWidthHeightFraction;
	private AspectRatio currentAspectRatio;
	private CoordinateSet currentCoordinateSet;

	/// <summary>
	/// Order matters here: the fraction must be measured before it is mapped to a ratio, and the
	/// ratio must be set before UpdateCoordinateSet searches for it.
	/// </summary>
	private void Awake()
	{
		ConnectToServiceLocator();

		UpdateWidthHeightFraction();
		currentAspectRatio = GetRatioByFraction(currentWidthHeightFraction);

		UpdateCoordinateSet();
	}

	private void Start()
	{
		// Runs in Start so that the set chosen in Awake is already in place when GetCoordinate is
		// called.
		if (enableTestGizmos) SpawnTestGizmos();
	}

	private void ConnectToServiceLocator()
	{
		ServiceLocator.Coordinate = this;
	}

	private void UpdateCoordinateSet()
	{
		if (currentAspectRatio == AspectRatio.Null) 
		{
			Debug.Log("Coudln't determine Aspect Ratio: NULL found.");
			return;
		}

		// If no entry matches, currentCoordinateSet keeps its previous value (null at startup),
		// and later GetCoordinate or GetCameraSize calls read through it.
		foreach (CoordinateSet set in coordinateSets)
		{
			if ( set.ratio == currentAspectRatio )
			{
				Debug.Log("Using coordinate set with Aspect Ratio: " + set.ratio);
				currentCoordinateSet = set;
				return;
			}
		}
	}

	private float UpdateWidthHeightFraction()
	{
		currentHeight = Screen.height;
		currentWidth = Screen.width;

		// Both operands are floats, so this is real division: 1920 by 1080 gives about 1.7778.
		currentWidthHeightFraction = currentWidth / currentHeight;

		return currentWidthHeightFraction;
	}

	/// <summary>
	/// Thresholds are tested in rising order, so each band runs from the previous bound up to its
	/// own. For example, 1024x768 (1.333) gives FourThree, 1440x900 (1.6) gives SixteenTen,
	/// 1920x1080 (1.7778) gives SixteenNine and 2560x1080 (2.37) gives TwoOne. No fraction maps to
	/// AspectRatio.Null here.
	/// </summary>
	private AspectRatio GetRatioByFraction(float fraction)
	{
		//does not accound for SixteenNine/SixteenTen conversion
		if (fraction <= 1.34) return AspectRatio.FourThree;
		if (fraction <= 1.61) return AspectRatio.SixteenTen;
		if (fraction <= 1.778) return AspectRatio.SixteenNine;
		return AspectRatio.TwoOne;
	}

	/// <summary>
	/// Places one prefab instance at each coordinate the set defines, all at identity rotation, so
	/// the positions for the current ratio can be checked by eye.
	/// </summary>
	private void SpawnTestGizmos()
	{
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.WorldSpaceZero),      Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.WorldSpaceTop),       Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.WorldSpaceRight),     Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.WorldSpaceBottom),    Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.WorldSpaceLeft),      Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.WorldSpaceTopRight),  Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.WorldSpaceBottomRight), Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.WorldSpaceBottomLeft), Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.WorldSpaceTopLeft),    Quaternion.identity);

		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.TopRightButton),      Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.BottomRightButton),   Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.BottomLeftButton),    Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.TopLeftButton),       Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.BackButton),          Quaternion.identity);
	
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.Lily),                Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.LilyFace),            Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.FacingLily),          Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.LilyInteractable),    Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.BeyondLilyFace),      Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.Anna),                Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.AnnaFace),            Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.FacingAnna),          Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.AnnaInteractable),    Quaternion.identity);
		Instantiate(testGizmoPrefab, GetCoordinate(ScreenCoordinate.BeyondAnnaFace),      Quaternion.identity);
	}

	/// <summary>
	/// Maps the enum value to the matching field of the current set; a value with no case logs a
	/// message and yields Vector3.zero, which places it at the origin.
	/// </summary>
	public Vector3 GetCoordinate(ScreenCoordinate newPos)
	{
		switch (newPos)
		{
			case ScreenCoordinate.WorldSpaceZero:      return currentCoordinateSet.worldSpaceZero;
			case ScreenCoordinate.WorldSpaceTop:       return currentCoordinateSet.worldSpaceTop;
			case ScreenCoordinate.WorldSpaceRight:     return currentCoordinateSet.worldSpaceRight;
			case ScreenCoordinate.WorldSpaceBottom:    return currentCoordinateSet.worldSpaceBottom;
			case ScreenCoordinate.WorldSpaceLeft:      return currentCoordinateSet.worldSpaceLeft;
			case ScreenCoordinate.WorldSpaceTopRight:  return currentCoordinateSet.worldSpaceTopRight;
			case ScreenCoordinate.WorldSpaceBottomRight: return currentCoordinateSet.worldSpaceBottomRight;
			case ScreenCoordinate.WorldSpaceBottomLeft:  return currentCoordinateSet.worldSpaceBottomLeft;
			case ScreenCoordinate.WorldSpaceTopLeft:     return currentCoordinateSet.worldSpaceTopLeft;

			case ScreenCoordinate.Lily:                return currentCoordinateSet.lily;
			case ScreenCoordinate.LilyFace:            return currentCoordinateSet.lilyFace;
			case ScreenCoordinate.FacingLily:          return currentCoordinateSet.facingLily;
			case ScreenCoordinate.LilyInteractable:    return currentCoordinateSet.lilyInteractable;
			case ScreenCoordinate.BeyondLilyFace:      return currentCoordinateSet.beyondLilyFace;
			case ScreenCoordinate.Anna:                return currentCoordinateSet.anna;
			case ScreenCoordinate.AnnaFace:            return currentCoordinateSet.annaFace;
			case ScreenCoordinate.FacingAnna:          return currentCoordinateSet.facingAnna;
			case ScreenCoordinate.AnnaInteractable:    return currentCoordinateSet.annaInteractable;
			case ScreenCoordinate.BeyondAnnaFace:      return currentCoordinateSet.beyondAnnaFace;

			case ScreenCoordinate.TopRightButton:      return currentCoordinateSet.topRightButton;
			case ScreenCoordinate.BottomRightButton:   return currentCoordinateSet.bottomRightButton;
			case ScreenCoordinate.BottomLeftButton:    return currentCoordinateSet.bottomLeftButton;
			case ScreenCoordinate.TopLeftButton:       return currentCoordinateSet.topLeftButton;
			case ScreenCoordinate.BackButton:          return currentCoordinateSet.backButton;
		}
		Debug.Log("Couldn't find Vector3 coords for ScreenPosition: " + newPos);
		return Vector3.zero;
	}

	/// <summary>
	/// Read by CameraService in its Start to size every camera; valid only after Awake has chosen a
	/// set.
	/// </summary>
	public float GetCameraSize()
	{
		return currentCoordinateSet.ppCameraSize; // orthographic size
	}

	public AspectRatio GetCurrentAspectRatio()
	{
		return currentAspectRatio;
	}

}
