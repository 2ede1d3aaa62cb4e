/*
 * On start, puts a random plant texture from Resources on this object's material by picking one of
 * four plant groups and then a numbered variant within that group.
 */
using System;
using UnityEngine;

[Serializable]
public class SetRandomBagPlantTex : MonoBehaviour
{
	public virtual void Start()
	{
		changeBoxTexture();
	}

	public virtual void Update()
	{
	}

	public virtual void changeBoxTexture()
	{
		int randNum = default(int);
		Texture2D boxTexture = null;
		// Integer Random.Range leaves out its upper bound, so i is 1 to 4. Group 1 then has
		// variants 1–4, group 2 has 1–3, group 3 has 1–2 and group 4 has only 1.
		int i = UnityEngine.Random.Range(1, 5);
		if (i == 1)
		{
			randNum = UnityEngine.Random.Range(1, 5);
			boxTexture = Resources.Load("plants/bag_plants/plant1/bag_plant_1_" + randNum, typeof(Texture2D)) as Texture2D;
		}
		else if (i == 2)
		{
			randNum = UnityEngine.Random.Range(1, 4);
			// For example, i = 2 with randNum = 3 loads plants/bag_plants/plant2/bag_plant_2_3.
			boxTexture = Resources.Load("plants/bag_plants/plant2/bag_plant_2_" + randNum, typeof(Texture2D)) as Texture2D;
		}
		else if (i == 3)
		{
			randNum = UnityEngine.Random.Range(1, 3);
			boxTexture = Resources.Load("plants/bag_plants/plant3/bag_plant_3_" + randNum, typeof(Texture2D)) as Texture2D;
		}
		else if (i == 4)
		{
			randNum = 1;
			boxTexture = Resources.Load("plants/bag_plants/plant4/bag_plant_4_" + randNum, typeof(Texture2D)) as Texture2D;
		}
		// Resources.Load returns null when no texture has that path, and the material then gets no
		// main texture.
		transform.renderer.material.mainTexture = boxTexture;
	}

	public virtual void Main()
	{
	}
}
