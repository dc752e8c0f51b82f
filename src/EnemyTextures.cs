/*
 * Gives the enemy mesh one of three textures at start: Random.Range(-2, 2) yields -2 to 1, so -2
 * picks textures[0], -1 or 0 picks textures[1], and 1 picks textures[2].
 */
using UnityEngine;

public class EnemyTextures : MonoBehaviour
{
	public SkinnedMeshRenderer mesh;
	public Texture[] textures;
	int rand;

	// Start is called before the first frame update
	void Start()
	{
		rand = Random.Range(-2, 2);
		if (rand >= -3 && rand < -1)
		{
			mesh.material.mainTexture = textures[0];
		}
		if (rand >= -1 && rand < 1)
		{
			mesh.material.mainTexture = textures[1];
		}
		if (rand >= 1 && rand <= 3)
		{
			mesh.material.mainTexture = textures[2];
		}

	}
}
