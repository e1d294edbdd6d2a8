/*
 * At Start, prints the distance between each ordered pair of islands, named by their parent
 * objects, in hundreds of units and rounded; each pair is printed twice, once in each direction.
 */
using UnityEngine;

[System.Serializable]
public class ComputeDistances : MonoBehaviour
{
	public GameObject[] islands;

	public ComputeDistances()
	{
	}

	public void Start()
	{
		foreach (GameObject island in islands)
		{
			foreach (GameObject compare in islands)
			{
				if (island != compare)
				{
					float distance = Vector3.Distance(island.transform.position, compare.transform.position);
					// Example: islands 1270 units apart print 13.
					distance /= 100;
					distance = Mathf.Round(distance);
					print(string.Empty + island.transform.parent.name + " to " + compare.transform.parent.name + " = " + distance);
				}
			}
		}
	}
}
