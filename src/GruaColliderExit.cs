/*
 * Reacts when the captain's boat leaves this trigger, recognised by a collider whose parent
 * carries the CaptainBoat tag. The object named GameObjectGruaBis hides its grua_solo_v3bis child
 * at start. On exit it reveals that child once the parent's waitFinishAnimation reports
 * playedOnce, and switches off two sibling objects. Every exit also makes a bag renderer visible:
 * Bag2 for that object and Bag for any other.
 */
using System;
using UnityEngine;
[Serializable]
public class GruaColliderExit : MonoBehaviour
{
	private GameObject captainBoat;
	private bool gruaAnimPlayed;
	private GameObject grua;
	private Transform gruaBis;
	private waitFinishAnimation scriptWaitFinishAnimation;
	public GruaColliderExit()
	{
	}
	public virtual void Start()
	{
		this.captainBoat = GameObject.FindWithTag("CaptainBoat");
		this.gruaBis = this.transform.Find("grua_solo_v3bis");
		if (this.gameObject.name == "GameObjectGruaBis")
		{
			this.scriptWaitFinishAnimation = (waitFinishAnimation)this.transform.parent.GetComponent("waitFinishAnimation");
			this.gruaBis.gameObject.SetActive(false);
		}
	}
	public virtual void Update()
	{
	}
	public virtual void OnTriggerExit(Collider collider)
	{
		if (collider != null && collider.transform.parent != null && collider.transform.parent.gameObject.tag == "CaptainBoat")
		{
			// The inactive check limits the swap to the first qualifying exit, since the child
			// stays active afterwards.
			if (this.gameObject.name == "GameObjectGruaBis" && !this.gruaBis.gameObject.active && this.scriptWaitFinishAnimation.playedOnce)
			{
				this.gruaBis.gameObject.SetActive(true);
				this.transform.parent.Find("faro_GRUA ROTANTE").gameObject.SetActive(false);
				this.transform.parent.Find("faro_molo.3").gameObject.SetActive(false);
			}
			if (this.gameObject.name == "GameObjectGruaBis")
			{
				if (GameObject.Find("Bag2") != null)
				{
					GameObject.Find("Bag2").renderer.enabled = true;
				}
			}
			else if (GameObject.Find("Bag") != null)
			{
				GameObject.Find("Bag").renderer.enabled = true;
			}
		}
	}
	public virtual void Main()
	{
	}
}
