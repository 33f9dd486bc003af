/*
 * Collects the ground tiles under groundMainTransform and statically batches them one layer at a
 * time. Each direct child is a tile, and its first eight children are its layers. The loop fills
 * nine parallel arrays, one entry per tile in each. Each array is then combined under its own
 * parent object, so every layer becomes a separate batch. Whatever the inspector arrays held
 * before is replaced.
 */
using UnityEngine;

public class Combine_Meshs : MonoBehaviour {

	[Header("Main Screen")]
	public Transform groundMainTransform;
	public GameObject[] dirtMeshes;
	public GameObject[] coalMeshes;
	public GameObject[] copperMeshes;
	public GameObject[] silverMeshes;
	public GameObject[] goldMeshes;
	public GameObject[] diamondMeshes;
	public GameObject[] gnomeMeshes;
	public GameObject[] energyMeshes;
	public GameObject[] superMeshes;

	public GameObject dirtParent;
	public GameObject coalParent;
	public GameObject copperParent;
	public GameObject silverParent;
	public GameObject goldParent;
	public GameObject diamondParent;
	public GameObject gnomeParent;
	public GameObject energyParent;
	public GameObject superParent;

	/// <summary>
	/// Every tile must have at least eight children, or GetChild fails on the missing index. With
	/// zero tiles, every array is empty. With ten tiles, each array gets ten entries.
	/// </summary>
	private void addGroundMeshesToList() {
		int i = 0;

		int numberOfChildren = groundMainTransform.childCount;
		dirtMeshes = new GameObject[numberOfChildren];
		coalMeshes = new GameObject[numberOfChildren];
		copperMeshes = new GameObject[numberOfChildren];
		silverMeshes = new GameObject[numberOfChildren];
		goldMeshes = new GameObject[numberOfChildren];
		diamondMeshes = new GameObject[numberOfChildren];
		gnomeMeshes = new GameObject[numberOfChildren];
		superMeshes = new GameObject[numberOfChildren];
		energyMeshes = new GameObject[numberOfChildren];

		for (i = 0; i < numberOfChildren; i++) {
			dirtMeshes [i] = groundMainTransform.GetChild (i).gameObject;
			coalMeshes [i] = groundMainTransform.GetChild (i).GetChild (0).gameObject;
			copperMeshes[i] = groundMainTransform.GetChild(i).GetChild(1).gameObject;
			silverMeshes[i] = groundMainTransform.GetChild(i).GetChild(2).gameObject;
			goldMeshes[i] = groundMainTransform.GetChild(i).GetChild(3).gameObject;
			// The child indices do not follow the field order: index 4 goes to gnome, 5 to
			// diamond, 6 to super and 7 to energy.
			gnomeMeshes[i] = groundMainTransform.GetChild(i).GetChild(4).gameObject;
			diamondMeshes[i] = groundMainTransform.GetChild(i).GetChild(5).gameObject;
			superMeshes[i] = groundMainTransform.GetChild(i).GetChild(6).gameObject;
			energyMeshes[i] = groundMainTransform.GetChild(i).GetChild(7).gameObject;
		}

		// Each Combine call receives only the objects for one layer and its matching parent.
		StaticBatchingUtility.Combine (dirtMeshes, dirtParent);
		StaticBatchingUtility.Combine (coalMeshes, coalParent);
		StaticBatchingUtility.Combine (copperMeshes, copperParent);
		StaticBatchingUtility.Combine (silverMeshes, silverParent);
		StaticBatchingUtility.Combine (goldMeshes, goldParent);
		StaticBatchingUtility.Combine (diamondMeshes, diamondParent);
		StaticBatchingUtility.Combine (gnomeMeshes, gnomeParent);
		StaticBatchingUtility.Combine (superMeshes, superParent);
		StaticBatchingUtility.Combine (energyMeshes, energyParent);

		Debug.Log ("FINISHED BATCHING");
	}

}
