/*
 * Holds only a reference to an NGUI label and has no behaviour.
 */
using UnityEngine;

public class Aimsensitivity : MonoBehaviour {
	public UILabel labl;






}
