/*
 * Drives one pooled flying object: creatbottle launches it up from below the screen with a spin,
 * Update eases its rotation and parks it once it falls out of view, and destroy breaks it before
 * deactivating it.
 */
using UnityEngine;

public class Bottle : MonoBehaviour {
	float angle;
	bool is_rotate;
	Rigidbody2D rigid;
	float bottom_pos;
	Animator anim;
	// Use this for initialization
	void Awake () {
		bottom_pos=Camera.main.ViewportToWorldPoint (new Vector3(0,-0.3f,10)).y;
		rigid = GetComponent<Rigidbody2D>();
		if(gameObject.tag=="bottle")
		{
			anim = GetComponent<Animator>();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(is_rotate)
		{
			transform.eulerAngles = Vector3.Slerp(transform.eulerAngles,transform.forward*angle,1*Time.deltaTime);
			if(transform.position.y<bottom_pos)
			{
				is_rotate=false;
				rigid.gravityScale = 0;
				rigid.velocity = Vector2.zero;
			}
		}
		if(Input.GetKeyDown(KeyCode.Z))
		{
			creatbottle();
		}
	}
	public void creatbottle()
	{
		is_rotate = false;
		GetComponent<Collider2D>().enabled=true;
		if(gameObject.tag=="bottle")
		{
			anim.SetBool("break",false);
		}
		float randompos = Random.Range(0,1f);
		transform.eulerAngles = Vector3.zero;
		transform.position=Camera.main.ViewportToWorldPoint (new Vector3(randompos,-0.2f,10));
		gameObject.SetActive(true);
		// The sideways push points back toward the middle, e.g. a launch at 0.7 across gets -150
		// on x.
		if(randompos>0.5f)
		{
			GetComponent<Rigidbody2D>().AddForce(new Vector2(-150,900));
		}
		else
		{
			GetComponent<Rigidbody2D>().AddForce(new Vector2(150,900));
		}
		angle = Random.Range(90,360);
		rigid.gravityScale=1;
		is_rotate = true;
		

	}
	public void destroy()
	{
		print ("destroy");
		// anim is only fetched for objects tagged bottle, so this must only be called on those.
		anim.SetBool("break",true);
		// A breaking bottle can no longer be hit, so it scores once.
		GetComponent<Collider2D>().enabled=false;
		Invoke("vanish",0.5f);

	}
	void vanish()
	{
		print ("Vanish");
		gameObject.SetActive(false);
	}
}
