/*
 * Drives the animated title screen. Start makes an ad call only when GirlGameConfigs.mee is set,
 * then launches TitleTween, a long coroutine that brings in the title pieces, the hearts along two
 * waypoint paths and the remaining elements in a fixed timed order. Near its end it starts the
 * girl's blink timer and the self-repeating head sway, and each finished girl blink restarts the
 * boy's blink through EyeBlinkrepeat. Update runs every frame alongside, zooming the camera out to
 * size 5 and wrapping clouds. PlayButton hides the scene objects, plays the button sound and loads
 * the level selection scene half a second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
public class Menu: MonoBehaviour
{
		public AudioClip buttonsound;
		public GameObject[] allobjs;
		public Transform[] waypointArray;
		public Transform[] waypointArray1;
		private float currentPathPercent;
		private float percentsPerSecond = 0.5f;
		public GameObject center;
		public GameObject[] titles;
		public GameObject[] loves;
		public GameObject[] remaining;
		public Camera cam;
		/// <summary>
		/// Step counter for the girl's blink: -1 means idle, 0 and 1 pick a blink sprite, and 2
		/// ends the blink.
		/// </summary>
		private int eye=-1;
	    public float camspeed;
	    public Image glefteye;
	    public Sprite[]geyeblink;
	    public Image grighteye;
	    public Sprite[]greyeblink;
	    /// <summary>
	    /// Step counter for the boy's blink, stepped the same way as eye.
	    /// </summary>
	    private int beye=-1;
	    public Image blefteye;
	    public Sprite[]beyeblink;
	    public Image brighteye;
	    public Sprite[]breyeblink;
	    public GameObject boyhead;
		public GameObject girlhead;
		public GameObject girllhand;
		public GameObject girlrhand;
		public GameObject[] lovepoints;
		public GameObject tt;
		private Vector3 dummy;
		public GameObject[] clouds;
		/// <summary>
		/// Units per second for each cloud, matched by index, so it needs at least as many entries
		/// as clouds.
		/// </summary>
		public float[] speeds;
	    // Use this for initialization
		void Start ()
		{
        if (GirlGameConfigs.mee)
            GirlGameConfigs.mee.showRotationAds(1, AdsPageType.menu, false);

				MoveClouds();
			StartCoroutine( "TitleTween");
		}
		IEnumerator TitleTween()
		{
			yield return new WaitForSeconds(0.5f);
			titles[0].SetActive(true);
			titles[1].SetActive(true);
		    iTween.MoveFrom(titles[0].gameObject, iTween.Hash("x", -0.5f, "time", 0.5f, "delay", 0.4f,"easeType",iTween.EaseType.spring ));
		    iTween.MoveFrom(titles[1].gameObject, iTween.Hash("x", 0.5, "time", 0.5, "delay", 0.4f,"easeType",iTween.EaseType.spring ));
			// Each top title piece is placed at x = ±3 and then moved over 0.4 s to x = ±0.5, so
			// the pair slides in from opposite sides.
			titles[0].transform.position = new Vector3(-3f,titles[0].gameObject.transform.position.y,0);
			titles[1].transform.position = new Vector3(3f,titles[1].gameObject.transform.position.y,0);
			iTween.MoveTo(titles[0].gameObject, iTween.Hash("x", -0.5f, "time", 0.4f, "easeType", iTween.EaseType.linear));
			iTween.MoveTo(titles[1].gameObject, iTween.Hash("x", 0.5, "time", 0.4f, "easeType", iTween.EaseType.linear));
			
			yield return new WaitForSeconds(0.2f);
			titles[2].SetActive(true);
			titles[3].SetActive(true);
			iTween.MoveFrom(titles[2].gameObject, iTween.Hash("x", 0f, "time", 0.5, "delay", 0.4f,"easeType",iTween.EaseType.spring ));
			iTween.MoveFrom(titles[3].gameObject, iTween.Hash("x", 0f, "time", 0.5, "delay", 0.4f,"easeType",iTween.EaseType.spring ));
			titles[2].transform.position = new Vector3(-2f,titles[2].gameObject.transform.position.y,0);
			titles[3].transform.position = new Vector3(2f,titles[3].gameObject.transform.position.y,0);
			iTween.MoveTo(titles[2].gameObject, iTween.Hash("x", 0f, "time", 0.5f, "easeType", iTween.EaseType.linear));
			iTween.MoveTo(titles[3].gameObject, iTween.Hash("x", 0, "time", 0.5f, "easeType", iTween.EaseType.linear));
			
			
			yield return new WaitForSeconds(0.2f);
			// A 0.1 s squash from width 0.8 back to the current scale marks each pair's landing.
			iTween.ScaleFrom(titles[0].gameObject, iTween.Hash("x", 0.8, "time", 0.1f, "easeType", iTween.EaseType.linear));
			iTween.ScaleFrom(titles[1].gameObject, iTween.Hash("x", 0.8, "time", 0.1f, "easeType", iTween.EaseType.linear));
			
			yield return new WaitForSeconds(0.2f);
			iTween.ScaleFrom(titles[2].gameObject, iTween.Hash("x", 0.8, "time", 0.1f, "easeType", iTween.EaseType.linear));
			iTween.ScaleFrom(titles[3].gameObject, iTween.Hash("x", 0.8, "time", 0.1f, "easeType", iTween.EaseType.linear));
			
			// Each heart pops in from zero scale and then follows a path built from segments
			// started 0.01 s apart. Indices 0, 2 and 4 use waypointArray1, indices 1, 3 and 5 use
			// waypointArray, and both are first placed at waypointArray[0]. Any higher index gets
			// no path.
			for(int i = 0; i < loves.Length; i++)
			{
				loves[i].SetActive(true);
				iTween.ScaleFrom(loves[i],iTween.Hash("x",0,"y",0,"time",0.5));
			    iTween.MoveFrom(loves[i].gameObject, iTween.Hash("x", waypointArray[0].transform.position.x, "y",waypointArray[0].transform.position.y, "delay", 0.16f, "time", 0.6f,"easeType",iTween.EaseType.spring ));	
			    for(int j = 0; j < waypointArray.Length; j ++ )
				{
				if(j>0)
				{
				if((i == 0 || i == 2 || i == 4))
				{
					loves[i].transform.position = waypointArray[0].transform.position;
					StartCoroutine(MoveObject(loves[i].gameObject, waypointArray1[j-1].gameObject.transform.position, waypointArray1[j].transform.position, 0.15f));
				}
				else if((i == 1 ||i == 3 || i == 5))
				{
					loves[i].transform.position = waypointArray[0].transform.position;
					StartCoroutine(MoveObject(loves[i].gameObject, waypointArray[j-1].gameObject.transform.position, waypointArray[j].transform.position, 0.15f));
				}
				}
					// The wait runs for every j, including j = 0, which starts no segment, so each
					// heart takes waypointArray.Length × 0.01 s before the next heart begins.
					yield return new WaitForSeconds(0.01f);
				}
			
			}
			yield return new WaitForSeconds(0.5f);
			remaining[0].SetActive(true);
			remaining[1].SetActive(true);
		    iTween.MoveFrom(remaining[0].gameObject, iTween.Hash("x", 0.4, "time", 0.5, "delay", 0.4f, "easeType",iTween.EaseType.spring ));
		    iTween.MoveFrom(remaining[1].gameObject, iTween.Hash("x", -0.4, "time", 0.5, "delay", 0.4f, "easeType",iTween.EaseType.spring ));
			remaining[0].transform.position = new Vector3(-3f,remaining[0].gameObject.transform.position.y,0);
			remaining[1].transform.position = new Vector3(3f,remaining[1].gameObject.transform.position.y,0);
			iTween.MoveTo(remaining[0].gameObject, iTween.Hash("x", 0.4f, "time", 0.4f, "easeType", iTween.EaseType.linear));
			iTween.MoveTo(remaining[1].gameObject, iTween.Hash("x", -0.4, "time", 0.4f, "easeType", iTween.EaseType.linear));
			
			yield return new WaitForSeconds(0.4f);
			iTween.ScaleFrom(remaining[0].gameObject, iTween.Hash("x", 0.9, "time", 0.1f, "easeType", iTween.EaseType.linear));
			iTween.ScaleFrom(remaining[1].gameObject, iTween.Hash("x", 0.9, "time", 0.1f, "easeType", iTween.EaseType.linear));
			
			yield return new WaitForSeconds(0.5f);
			remaining[3].SetActive(true);
			// lovepoints needs at least four entries because index 3 is read here.
			iTween.MoveFrom(remaining[3].gameObject, iTween.Hash("x", lovepoints[3].transform.position.x, "y",lovepoints[3].transform.position.y, "time", 0.8, "delay", 0.75, "easetype", iTween.EaseType.linear));
			iTween.ScaleFrom(remaining[3].gameObject,iTween.Hash("x",0.2,"y",0.2,"delay",1,"time",0.1f,"easeType",iTween.EaseType.linear));
			remaining[3].transform.localScale = new Vector3(0.5f,0.5f,1f);
			iTween.ScaleFrom(remaining[3].gameObject,iTween.Hash("x",0.25,"y",0.25f,"time",0.25f,"easetype", iTween.EaseType.linear));
			iTween.ScaleTo(remaining[3].gameObject,iTween.Hash("x",0,"y",0f,"delay",0.25,"time",0.5f,"easetype", iTween.EaseType.linear));
			// The heart is placed at the first love point and then sent toward each later point.
			// The 0.65 s segments start only 0.04 s apart, so they overlap.
			remaining[3].transform.position = lovepoints[0].gameObject.transform.position;
			for(int i = 0; i < lovepoints.Length; i++)
			{
				if(i>0)
				{
					StartCoroutine(MoveObject(remaining[3].gameObject,lovepoints[i-1].gameObject.transform.position, lovepoints[i].transform.position ,0.65f));

					yield return new WaitForSeconds(0.04f);
				}
			}

			// Girl blinking begins 3 s from here, with one blink step every 0.1 s. HeadRotate
			// keeps itself going from this call on.
			InvokeRepeating("GirlEyeBlink",3,0.1f);
			HeadRotate();

			yield return new WaitForSeconds(1f);
			iTween.ScaleTo(remaining[3].gameObject,iTween.Hash("x",0.7,"y",0.7,"time",0.5f,"easeType",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
			remaining[2].SetActive(true);
			iTween.ScaleFrom(remaining[2].gameObject,iTween.Hash("x", 0,"y",0,"time",0.5f,"easetype", iTween.EaseType.spring));
			// loves must hold at least six entries here. Each gets an endless small local bob,
			// started 0.1 s after the previous one.
			for(int i = 0; i < 6;i++)
			{
				yield return new WaitForSeconds(0.1f);
				iTween.MoveAdd(loves[i],iTween.Hash("x",-0.02,"y",-0.02,"islocal",true,"time",0.5f,"loopType",iTween.LoopType.pingPong)); 
			}
			
			
		}
	
		/// <summary>
		/// Called every 0.1 s. Calls 1 and 2 show blink sprites 0 and 1, and call 3 hides both eye
		/// images, resets the counter, stops its own repeat and starts EyeBlinkrepeat, so one blink
		/// spans three calls.
		/// </summary>
		public void GirlEyeBlink()
		{
			
			if((eye+=1)<=2)
			{
				
				if(eye==0 || eye==1)
				{
					grighteye.GetComponent<Image>().enabled=true;
					glefteye.GetComponent<Image>().enabled=true;
					glefteye.GetComponent<Image>().sprite=geyeblink[eye];
					grighteye.GetComponent<Image>().sprite=greyeblink[eye];
				}
				
				
				if(eye==2)
				{
					grighteye.GetComponent<Image>().enabled=false;
					glefteye.GetComponent<Image>().enabled=false;
					
					eye=-1;
					CancelInvoke("GirlEyeBlink");
					StartCoroutine("EyeBlinkrepeat");
				}
				
				
				
				
			}
		}	
		
		/// <summary>
		/// Same three-step cycle for the boy, but it only stops itself. The next boy blink is
		/// scheduled when the girl's cycle runs EyeBlinkrepeat again.
		/// </summary>
		public void BoyEyeBlink()
		{
			
			if((beye+=1)<=2)
			{
				
				if(beye==0 || beye==1)
				{
					brighteye.GetComponent<Image>().enabled=true;
					blefteye.GetComponent<Image>().enabled=true;
					blefteye.GetComponent<Image>().sprite=beyeblink[beye];
					brighteye.GetComponent<Image>().sprite=breyeblink[beye];
				}
				
				
				if(beye==2)
				{
					brighteye.GetComponent<Image>().enabled=false;
					blefteye.GetComponent<Image>().enabled=false;
					
					beye=-1;
					CancelInvoke("BoyEyeBlink");
				}
				
			}
		}
		/// <summary>
		/// Sends heads and hands toward one tilt and, 0.9 s later, toward the opposite tilt. It
		/// then reschedules itself every 2 s, so the sway repeats for the rest of the scene.
		/// </summary>
		void HeadRotate()
		{
			iTween.RotateTo(boyhead, iTween.Hash("rotation", new Vector3(0,0,2), "easeType", iTween.EaseType.linear));
			iTween.RotateTo(boyhead, iTween.Hash("rotation", new Vector3(0,0,-2), "delay",0.9, "easeType", iTween.EaseType.linear));
			
			iTween.RotateTo(girlhead, iTween.Hash("rotation", new Vector3(0,0,-0.5f), "easeType", iTween.EaseType.linear));
			iTween.RotateTo(girlhead, iTween.Hash("rotation", new Vector3(0,0,0.5f), "delay",0.9, "easeType", iTween.EaseType.linear));
			
			iTween.RotateTo(girllhand, iTween.Hash("rotation", new Vector3(0,180,-1), "easeType", iTween.EaseType.linear));
			iTween.RotateTo(girllhand, iTween.Hash("rotation", new Vector3(0,180,1), "delay",0.9, "easeType", iTween.EaseType.linear));
			
			iTween.RotateTo(girlrhand, iTween.Hash("rotation", new Vector3(3,0,1), "easeType", iTween.EaseType.linear));
			iTween.RotateTo(girlrhand, iTween.Hash("rotation", new Vector3(-3,0,-1), "delay",0.9, "easeType", iTween.EaseType.linear));
			Invoke("HeadRotate",2);

			
		} 
		/// <summary>
		/// Boy blinks begin 3 s after this starts and girl blinks 6 s after, because the second
		/// InvokeRepeating is called after a 3 s wait and adds its own 3 s delay.
		/// </summary>
		IEnumerator EyeBlinkrepeat()
		{
			
			
			InvokeRepeating("BoyEyeBlink",3,0.1f);
			yield return new WaitForSeconds(3f);
			InvokeRepeating("GirlEyeBlink",3,0.1f);
		}
		// Update is called once per frame
		void Update ()
		{
		    // Zooms out at camspeed units per second and clamps at 5. For example, size 4.9 with
		    // camspeed 2 and a 0.1 s frame gives 5.1, which is cut back to 5.
		    if (cam.orthographicSize < 5)
		    {
		        cam.orthographicSize += camspeed * Time.deltaTime;
		    }
		    if (cam.orthographicSize >5)
		    {
		        cam.orthographicSize = 5;
		    }
			if(loves[0].activeInHierarchy)
			currentPathPercent += percentsPerSecond * Time.deltaTime; 

			for(int i = 0; i < clouds.Length;i++)
			{
				clouds[i].transform.Translate(Vector3.right* speeds[i]  * Time.deltaTime);
				// Clouds drift right and wrap to x = -4 once they reach x = 4, keeping their y and
				// z.
				if(clouds[i].transform.position.x >= 4.0f)
				{
					clouds[i].transform.position = new Vector3(-4.0f, clouds[i].transform.position.y,clouds[i].transform.position.z);
				}
			}
		    
		}

		/// <summary>
		/// Each frame moves obj by the fraction elapsed/overTime of its remaining distance to
		/// target, which eases out. For example, with overTime 0.15 at 0.075 s it covers half of
		/// what is left. The last line snaps it exactly to target.
		/// </summary>
		IEnumerator MoveObject (GameObject obj, Vector3 source,Vector3 target, float overTime) 
		{
			float startTime = Time.time;
			while(Time.time < startTime + overTime) {
				obj.transform.position = Vector3.Lerp(obj.transform.position, target, (Time.time - startTime)/overTime);
				yield return null;
			}
			obj.transform.position = target;
		}
		public void PlayButton()
		{
			for(int i = 0; i < allobjs.Length; i++)
			{
				allobjs[i].SetActive(false);
			}
			// The pulsed button is taken from the EventSystem's current selection, so a UI element
			// must be selected when this runs.
			GameObject button = EventSystem.current.currentSelectedGameObject;
			iTween.ScaleFrom(button.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "easeType",  iTween.EaseType.spring));
			PlayButtonSound();
			// The 0.5 s delay lets the pulse and sound start before the scene changes.
			Invoke("NextPage",0.5f);
		}
		void NextPage()
		{
			SceneManager.LoadScene("LevelSelection");
		}


	public void MoveClouds()
	{
	}
		public void PlayButtonSound()
		{
			// Needs an AudioSource on this GameObject; the clip is swapped in each time before
			// playing.
			GetComponent<AudioSource>().clip = buttonsound;
			GetComponent<AudioSource>().Play();
		}

}
