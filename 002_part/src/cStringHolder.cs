using UnityEngine;

/// <summary>
/// A loaded asset holding a list of strings; for a part it is the names of the bones the part's
/// mesh is skinned to, in the mesh's bone order (see cCharacterGenerator.CreateCharacter).
/// </summary>
public class cStringHolder : ScriptableObject
{
	// A serialized array is never null once loaded, so an asset without entries holds an empty one.
	public string[] content = new string[0];
}
