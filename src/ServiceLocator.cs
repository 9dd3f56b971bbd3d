/// <summary>
/// Static slots that components use to reach the services; each is null until something assigns it,
/// so calls made before then fail.
/// </summary>
public static class ServiceLocator
{
	public static ICameraService     Camera     { get; set; }
	public static ICoordinateService Coordinate { get; set; }
	public static IMusicService      Music      { get; set; }
	public static ISaveService       Save       { get; set; }
}
