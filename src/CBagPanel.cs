/*
 * At start, fills the six bag slots from the user's saved bags, showing either the bag or an empty
 * slot.
 */
using UnityEngine;

public class CBagPanel : MonoBehaviour {
	public CBag[] _bags;
	// Use this for initialization
	void Start () {
		for( int i=0; i<6; i++ )
		{
			// Always reads six slots, so _bags must hold at least six entries.
			Bag bag = CUser.user.GetBag( i );
			if( bag.isHave )
			{
				_bags[i].SetBagImages( bag );
			}
			else
			{
				_bags[i].SetBagEmptyImages();
			}
		}
	}

}
