/*
 * Exposes a list of Modification entries that can be edited on a scene object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Modifics : MonoBehaviour
{
	public List<Modification> Modifications;
}
