/*
 * Scatters plant prefabs over the vertices of mesh1, placed in this object's space. Start reads
 * the mesh's vertices and normals and builds per-vertex arrays for occupancy and spawned
 * instances, plus a free count. populateVertexs1 reads these, so Start must have run with mesh1
 * assigned. From the plant name it picks a prefab and a normal or iceland material, then places up
 * to 20 plants at random free vertices, each standing on its normal, and clears random ones when
 * the occupancy cap is hit. populateVertexs only logs its argument.
 */
using System;
using UnityEngine;

[Serializable]
public class iterateVertexs : MonoBehaviour
{
	public Mesh mesh1;

	private int totalVertex;

	private int totalFreeVertex;

	private Transform[] mesh1Plants;

	private Vector3[] mesh1Vertexs;

	private Vector3[] mesh1Normals;

	/// <summary>
	/// True where a plant occupies the vertex; kept in step with mesh1Plants and mesh1VertexsFree.
	/// </summary>
	private bool[] mesh1VertexsFull;

	/// <summary>
	/// Unoccupied vertex count: each placement lowers it by one and each removal raises it by one.
	/// </summary>
	private int mesh1VertexsFree;

	/// <summary>
	/// The planting loop runs only while this is false.
	/// </summary>
	private bool once1;

	public Transform planta1;

	public Transform planta2;

	public Transform planta3;

	public Transform planta4;

	public Transform planta5;

	public iterateVertexs()
	{
	}

	public virtual void Start()
	{
		if (mesh1 != null)
		{
			mesh1Vertexs = mesh1.vertices;
			mesh1Normals = mesh1.normals;
			mesh1VertexsFull = new bool[mesh1Vertexs.Length];
			mesh1Plants = new Transform[mesh1Vertexs.Length];
			// All vertices start free with no instance, so the free count starts at the vertex
			// count.
			for (int i = 0; i < mesh1Vertexs.Length; i++)
			{
				mesh1VertexsFull[i] = false;
				mesh1Plants[i] = null;
			}
			mesh1VertexsFree = mesh1Vertexs.Length;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void populateVertexs(string plant_name)
	{
		Debug.Log("PopulateVertexs::plant_name:" + plant_name);
	}

	/// <summary>
	/// Names not listed below leave plant null, so the call places nothing; the iceland flag only
	/// switches to the _iceland variant of each material.
	/// </summary>
	public virtual void populateVertexs1(string plant_name, bool iceland)
	{
		Transform plant = null;
		Material material = null;
		int index = 0;
		Vector3 position = Vector3.zero;
		Vector3 normal = Vector3.zero;
		Debug.Log("POPULATE VERTEX");
		string plantName = plant_name;
		if (plantName == "bag_plant_1_1")
		{
			// Every bag_plant_1_* name uses planta1; the 2_*, 3_* and 4_1 names below use planta2,
			// planta3 and planta4.
			plant = planta1;
			if (!iceland)
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_1/tex/plant_1_1_material", typeof(Material)) as Material;
			}
			else
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_1/tex/plant_1_1_material_iceland", typeof(Material)) as Material;
			}
		}
		else if (plantName == "bag_plant_1_2")
		{
			plant = planta1;
			if (!iceland)
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_1/tex/planta_1_2_material", typeof(Material)) as Material;
			}
			else
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_1/tex/planta_1_2_material_iceland", typeof(Material)) as Material;
			}
		}
		else if (plantName == "bag_plant_1_3")
		{
			plant = planta1;
			if (!iceland)
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_1/tex/planta_1_3_material", typeof(Material)) as Material;
			}
			else
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_1/tex/planta_1_3_material_iceland", typeof(Material)) as Material;
			}
		}
		else if (plantName == "bag_plant_1_4")
		{
			plant = planta1;
			if (!iceland)
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_1/tex/planta_1_4_material", typeof(Material)) as Material;
			}
			else
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_1/tex/planta_1_4_material_iceland", typeof(Material)) as Material;
			}
		}
		else if (plantName == "bag_plant_2_1")
		{
			plant = planta2;
			if (!iceland)
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_2/tex/planta_2_1_material", typeof(Material)) as Material;
			}
			else
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_2/tex/planta_2_1_material_iceland", typeof(Material)) as Material;
			}
		}
		else if (plantName == "bag_plant_2_2")
		{
			plant = planta2;
			if (!iceland)
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_2/tex/planta_2_2_material", typeof(Material)) as Material;
			}
			else
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_2/tex/planta_2_2_material_iceland", typeof(Material)) as Material;
			}
		}
		else if (plantName == "bag_plant_2_3")
		{
			plant = planta2;
			if (!iceland)
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_2/tex/planta_2_3_material", typeof(Material)) as Material;
			}
			else
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_2/tex/planta_2_3_material_iceland", typeof(Material)) as Material;
			}
		}
		else if (plantName == "bag_plant_3_1")
		{
			plant = planta3;
			if (!iceland)
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_3/tex/planta_3_1_material", typeof(Material)) as Material;
			}
			else
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_3/tex/planta_3_1_material_iceland", typeof(Material)) as Material;
			}
		}
		else if (plantName == "bag_plant_3_2")
		{
			plant = planta3;
			if (!iceland)
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_3/tex/planta_3_2_material", typeof(Material)) as Material;
			}
			else
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_3/tex/planta_3_2_material_iceland", typeof(Material)) as Material;
			}
		}
		else if (plantName == "bag_plant_4_1")
		{
			plant = planta4;
			if (!iceland)
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_4/tex/plant_4_1_material", typeof(Material)) as Material;
			}
			else
			{
				material = Resources.Load("plants/plants_low_poly/plant_mesh_4/tex/plant_4_1_material_iceland", typeof(Material)) as Material;
			}
		}
		Vector3[] vertices = mesh1Vertexs;
		Vector3[] normals = mesh1Normals;
		if (plant != null)
		{
			int planted = 0;
			// Ends after 20 placements; random picks that land on occupied vertices simply retry.
			while (planted < 20 && !once1)
			{
				// At most 100 vertices may be occupied. With 500 vertices, planting goes on while
				// the free count is above 400; a mesh of up to 100 vertices may fill all of them.
				if (mesh1VertexsFree > Mathf.Max(mesh1Vertexs.Length - 100, 0))
				{
					// With int bounds the maximum is exclusive, so index runs from 0 to Length -
					// 1.
					index = UnityEngine.Random.Range(0, mesh1Vertexs.Length);
					if (!mesh1VertexsFull[index])
					{
						// Vertex data is in mesh space, so both position and normal are moved into
						// world space by this transform.
						position = transform.TransformPoint(vertices[index]);
						normal = transform.TransformDirection(normals[index]);
						// Forward is right × normal and up is the normal; for a normal of (0,1,0)
						// forward becomes (0,0,1), leaving the plant unrotated.
						mesh1Plants[index] = (Transform)UnityEngine.Object.Instantiate(plant, position, Quaternion.LookRotation(Vector3.Cross(Vector3.right, normal), normal));
						// Assigns the chosen material to this instance's renderer, so plants of
						// one prefab can differ in look.
						mesh1Plants[index].renderer.material = material;
						mesh1VertexsFull[index] = true;
						mesh1VertexsFree--;
						planted++;
					}
				}
				else
				{
					// Clears 20 random occupied vertices (all of them on a smaller mesh) to reopen
					// room, and then planting resumes.
					once1 = false;
					int destroyed = 0;
					while (destroyed < 20 && mesh1VertexsFree < mesh1Vertexs.Length)
					{
						index = UnityEngine.Random.Range(0, mesh1Vertexs.Length);
						if (mesh1VertexsFull[index])
						{
							// The instance may already be gone; the slot is cleared either way so
							// the flags and count stay consistent.
							if (mesh1Plants[index] != null)
							{
								UnityEngine.Object.Destroy(mesh1Plants[index].gameObject);
							}
							mesh1Plants[index] = null;
							mesh1VertexsFull[index] = false;
							// Raising the free count lets the outer test allow planting again.
							mesh1VertexsFree++;
							destroyed++;
							Debug.Log("Destroyed!!");
						}
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
