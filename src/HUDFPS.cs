using UnityEngine;
using System.Collections;

[AddComponentMenu("Utilities/HUDFPS")]
public class HUDFPS : MonoBehaviour
{
	public AutoPilot pilot;
    		
	public Rect startRect = new Rect( 200, 300, 75, 50); // The rect the window is initially displayed at.
	public bool updateColor = true; // Do you want the color to change if the FPS gets low
	public bool allowDrag = true; // Do you want to allow the dragging of the FPS window
	public float frequency = 0.5F; // The update frequency of the fps
	public int nbDecimal = 1; // How many decimal do you want to display
 
	float accum = 0; // FPS accumulated over the interval
	int frames = 0; // Frames drawn over the interval
	Color color = Color.white; // The color of the GUI, depending of the FPS ( R < 10, Y < 30, G >= 30 )
	string sFPS = string.Empty; // The fps formatted into a string.
	GUIStyle style; // The style the text will be displayed at, based en defaultSkin.label.
	bool drawButtons = true;
	float frameBenchmark = 0;
	float frameBenchmarkMin = 1600;
	float frameBenchmarkMax = 0;
	float frameDrop;
	float frameCritical;
	float ffps;

    void Start( )
    {
		StartCoroutine( FPS( ) );
    }
 
    void Update( )
    {
		// Dividing timeScale by deltaTime gives the frame rate corrected for slow motion or
		// pauses.
		accum += Time.timeScale/Time.deltaTime;
		++frames; 
    }
 
    /// <summary>
    /// Each frequency seconds this publishes the average of per-frame FPS samples and restarts the
    /// interval.
    /// </summary>
    IEnumerator FPS( )
    {
		// Infinite loop executed every "frequency" secondes.
		while( true )
		{
			// Update the FPS (0 on the first pass, which runs in Start before any frame is counted)
			float fps = frames > 0 ? accum/frames : 0;
			ffps = fps;
			sFPS = fps.ToString("f" + Mathf.Clamp( nbDecimal, 0, 10) ); 
			
			//Update the color
			color = (fps >= 30)?Color.green:((fps > 10)?Color.yellow:Color.red);
	
			accum = 0.0F;
			frames = 0;
			 
			yield return new WaitForSeconds( frequency );
		}
    }
 
    void OnGUI( )
    {
		// Copy the default label skin, change the color and the alignement
		if( style == null )
		{
			style = new GUIStyle( GUI.skin.label );
			style.normal.textColor = Color.white;
			style.alignment = TextAnchor.UpperLeft;
		}

		GUI.color = updateColor?color:Color.white;
		// GUI.Window returns the dragged rect, so writing it back keeps the window where the
		// player moved it.
		startRect = GUI.Window( 0, startRect, DoMyWindow, "");
    }	
	
 	void DoMyWindow (int windowID) {
		GUI.Label(new Rect(15,0, startRect.width, startRect.height * 0.25f), sFPS + " FPS"  , style );
		if(allowDrag) GUI.DragWindow(new Rect(0, 0, Screen.width, Screen.height));

 		if(pilot.play)
		{
		}
		if(!drawButtons)return;
    }
	
	void FixedUpdate()
	{
		if(pilot.play)
		{
			// This runs per physics step, so the totals count fixed steps, not rendered frames.
			frameBenchmark += ffps;
			if(ffps > frameBenchmarkMax){
				frameBenchmarkMax = ffps;
			}
			// Readings of 1 or below are kept out of the minimum, which starts high at 1600 so the
			// first real value replaces it.
			if(ffps < frameBenchmarkMin && ffps >1){
				frameBenchmarkMin = ffps;
			}
			// Counts a drop when the current FPS falls below 75 percent of the running average per
			// autopilot frame.
			if(ffps/(frameBenchmark/pilot.GetFrameId())<0.75f){
			
				frameDrop++;
			}
			if(ffps <= 15.5f){
				frameCritical++;
			}
		}else{
			drawButtons = true;
		}
	}
	void StartBenchmark()
	{
		
		drawButtons = false;
		frameBenchmark = 0;
		frameBenchmarkMax = 0;
		frameBenchmarkMin = 1600;
		// Starts at -1, presumably to offset the first sample's drop count.
		frameDrop = -1;
		frameCritical = 0;
		pilot.StartAutoPlay();
	}
}
