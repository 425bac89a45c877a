/// <summary>
/// Shared font picked by SetGUITextFont; serialized on scene objects, so the values stay in this
/// order.
/// </summary>
public enum FontType
{
	Font12 = 0,
	Font14,
	Font15,
	Font14Bold
}
