using UnityEngine;

/// <summary>
/// Enemy script.
/// </summary>
public class EnemyScript : MonoBehaviour
{

    private WeaponScript[] weapons;
    private Animator myAnim;
	public float timeToCanAttack = 1f;

	// weapon hate to switch magazine
	public bool canReload;
	public int magazine = 5;
	public float reloadTime = 1f;
	private int leftMagazine;
	private float leftReloadTime;

	// for sprite
	public bool canFlip;
	public bool isLookRight;

	// weapon rotatinon
	public float angelToPlayer = 180f;
	public bool canRotate = true;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {

        weapons = GetComponentsInChildren<WeaponScript>();
        myAnim = GetComponent<Animator>();
        if (myAnim)
        {
            myAnim.SetFloat("angel", angelToPlayer);
        }

		leftReloadTime = reloadTime;
		leftMagazine = magazine;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // only if on screen
        if (GetComponent<Renderer>().isVisible)
        {
			// flip like another parent
			if(canFlip){
				// Within about 91 degrees of 0, it flips only past 40 either way, so small aim
				// changes never flip it. Elsewhere it flips between 0 and 150 either way, leaving
				// 30 degrees around 180 where it holds.
				if(angelToPlayer>-90.99f&&angelToPlayer<90.99f){
					// shoot left for player
					if(isLookRight&&angelToPlayer>40){
						Flip ();
					}
					// else shot right
					if(!isLookRight&&angelToPlayer<-40){
						Flip ();
					}
				}else{
					if(isLookRight&&angelToPlayer<150&&angelToPlayer>0){
						Flip ();
					}
					// else shot right
					if(!isLookRight&&angelToPlayer>-150&&angelToPlayer<0){
						Flip ();
					}
				}
			}
			// The start delay runs out before any firing or reload timing.
			if (timeToCanAttack <= 0) {
				// With canReload, leftReloadTime starts at reloadTime, so a reload wait comes
				// before the first volley. When leftMagazine reaches 0, it refills and the wait
				// starts over.
				if (!canReload || (canReload && leftReloadTime <= 0 && leftMagazine > 0)) {
					// fire
					bool fired = false;
					foreach (WeaponScript weapon in weapons)
					{
						if (weapon != null)
						{
							// auto-fire
							if (weapon.CanAttack)
							{
								if(myAnim){
									myAnim.SetTrigger("shot");
								}
								weapon.Attack(true);
								fired = true;
							}
						}
					}
					if (canReload && fired){
						leftMagazine--;
					}

				} else if (leftReloadTime > 0) {
					leftReloadTime -= Time.deltaTime;
				} else {
					leftMagazine = magazine;
					leftReloadTime = reloadTime;
				}
			} else {
					timeToCanAttack -= Time.deltaTime;
			}
        }

    }
	/// <summary>
	/// Flip this instance.
	/// </summary>
	private void Flip(){
		isLookRight = !isLookRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		// if enemy has parent, who fire, call him to change side
		flipLikeParentScript flipLP = GetComponentInChildren<flipLikeParentScript> ();
		if (flipLP) {
			flipLP.Flip();
		}
		transform.localScale = theScale;
	}// flip
}// class
