/*
 * Shows the friend picker through the FacebookSNS singleton's ShowFriendPicker.
 */
using UnityEngine;
using Prime31;

public class OpenFriendPicker : MonoBehaviour
{
	private FacebookFriendFilter filter;

	void OpenDialog()
	{
		FacebookSNS.Instance().ShowFriendPicker( true, 0 );
	}
}
