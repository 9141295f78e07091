/*
 * At start, picks a sprite ID from RangeStartIncl up to but excluding RangeEndExcl, and mirrors
 * the sprite horizontally half the time.
 */
using UnityEngine;

public class Tk2dSpriteRandomizer : MonoBehaviour {
	public int RangeStartIncl;
	public int RangeEndExcl;
	
	void Start() {
		tk2dSprite sprite=this.GetComponent<tk2dSprite>();
		sprite.spriteId=Random.Range(RangeStartIncl,RangeEndExcl);
		if(Random.Range(0,2)==1) {
			Vector3 size=sprite.scale;
			size.x*=-1;
			sprite.scale=size;
		}
	}
	
	
}
