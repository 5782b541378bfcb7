/*
 * Builds a ribbon mesh from the path this object travels. LateUpdate queues a timestamped section
 * whenever the object moves, drops sections older than maxTrailTime and rebuilds the mesh with two
 * vertices per section. StartTrail must run first, because it calls Init, which creates the mesh
 * and sets the owner that SetTime reads. FadeOut switches to the white palette and blocks restarts
 * until the queue empties and the trail resets itself. currColors refers to one of the public
 * color arrays rather than a copy, so alpha changes made through it alter that array.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// One point of the ribbon: its world position, the offset to the ribbon's far edge, and the time
/// used for aging and coloring.
/// </summary>
class TronTrailSection
{
	public Vector3 point;
	public Vector3 upDir;
	public float time;
	
	public TronTrailSection()
	{
		
	}
	
	public TronTrailSection(Vector3 p, float t)
	{
		point = p;	
		time = t;
	}
}

public class WeaponTrail : MonoBehaviour
{
	public float colorSpeed = 5.0f;
    public float fadeSpeed1 = 1.0f;
    public float fadeSpeed2 = 1.0f;

    public float emission = 1.5f;
	public float ambient = 0.5f;

	public float widthLength = 1.0f;
	
	public Color[] colorSiren = new Color[] 
	{
		new Color(5.0f/256,5.0f/256,200.0f/256,0),
        new Color(5.0f/256,5.0f/256,200.0f/256, 1),
        new Color(5.0f/256,5.0f/256,200.0f/256, 1),
        new Color(5.0f/256,5.0f/256,200.0f/256, 0)
    };
	
	public Color[] colorBlue = new Color[] 
	{
		new Color(5.0f/256,5.0f/256,200.0f/256,0),
        new Color(5.0f/256,5.0f/256,200.0f/256, 1),
        new Color(5.0f/256,5.0f/256,200.0f/256, 1),
        new Color(5.0f/256,5.0f/256,200.0f/256, 0)
    };
	
	public Color[] colorPink = new Color[] 
	{
		new Color(225.0f/256,128.0f/256,1,0), 
        new Color(225.0f/256,128.0f/256,1, 1),
        new Color(225.0f/256,128.0f/256,1, 1),
        new Color(225.0f/256,128.0f/256,1, 0)
    };
	
	public Color[] colorWhite = new Color[] 
	{
		new Color(1, 1, 1, 0),
        new Color(1, 1, 1, 1),
        new Color(1, 1, 1, 1),
        new Color(1, 1, 1, 0)
    };
	
    public Vector3 MinVertexDistance = new Vector3(0.1f, 0.1f, 0.1f);
    public float maxTrailTime = 5.0f;

    public bool materialAdditive = false;
	
	public Material material;

	private Vector3 prevPosition = Vector3.zero;
	private Vector3 prevNormal = Vector3.zero;
	
	private MeshFilter filter;
	private MeshRenderer mRenderer;
	private Mesh createdMesh;
	
	private Queue<TronTrailSection> sections = new Queue<TronTrailSection>();
	
	/// <summary>
	/// Holds Time.time in whole seconds from the last start or fade-out; the section-time floor and
	/// the half-second reset delay are measured from it.
	/// </summary>
	int startTrailFrame = 0;
	
	private int intervalFrame = 0;
	
	private bool isTrailStopInquiring = false;
	
	private GameObject trailOwner;
	
	Color[] currColors;
	
	bool isInit = false;
	
	void Start()
	{
		
	}
	
	void Init()
	{
		initStartDistance();
		currColors = colorBlue;
		if(trailOwner == null)
		{
			trailOwner = this.gameObject;
		}
		intervalFrame = 0;
		ReplaceMesh();
		filter = GetComponent<MeshFilter>();
		mRenderer = GetComponent<MeshRenderer>();
		mRenderer.enabled = true;

		if (material != null)
		{
			mRenderer.sharedMaterial = material;
		}
		isInit = true;
	}
	/// <summary>
	/// Puts the previous position widthLength along local up, so the next LateUpdate sees movement
	/// and queues a section.
	/// </summary>
	public void initStartDistance()
	{
		Vector3 shadowVertPosition = transform.TransformPoint(Vector3.up*widthLength);
		prevNormal = Vector3.down;
		prevPosition = shadowVertPosition;
	}
	
	void UpdateNormal()
	{
		if (prevPosition != transform.position)
		{
			Vector3 shadowVertPosition = transform.TransformPoint(Vector3.up*widthLength);
			// The new direction is the cross of the up offset with the vector toward the point
			// that MathEx.ClosestPointOnEdge gives for the segment between the current and
			// previous positions.
			Vector3 newDirection = Vector3.Cross(shadowVertPosition - transform.position, MathEx.ClosestPointOnEdge(shadowVertPosition,transform.position,prevPosition)-transform.position);
			prevNormal = newDirection.normalized;
		}
	}
	
	void LateUpdate()
	{
		if (prevPosition != transform.position)
		{
			UpdateNormal();
			
			AddToTrail();
		}
		
		if(isInit)
		{
			RemoveLastFromTrail();
			UpdateMesh();
		}
		if(Time.frameCount%1== 0&&isTrailStopInquiring == true)
		{
			StopTrail();
		}
	}
	
	public void fixStartDistance()
	{
		Vector3 shadowVertPosition = transform.TransformPoint(Vector3.up*widthLength);
		Vector3 projectNormal = Vector3.Cross(shadowVertPosition-transform.position, Vector3.up);
		float distance = Vector3.Distance(shadowVertPosition, transform.position);
		
		shadowVertPosition.y = 0;
		Vector3 oringin = new Vector3(transform.position.x, 0, transform.position.z);
		
		Vector3 newDistanceVertPosition = shadowVertPosition - oringin;
		newDistanceVertPosition.Normalize();
		newDistanceVertPosition = transform.position + newDistanceVertPosition*distance;
		if (prevPosition != transform.position)
		{
			Vector3 newDirection = Vector3.Cross(newDistanceVertPosition - transform.position, transform.position - prevPosition);
			prevNormal = newDirection.normalized;
		}
	}
	
	public void addTrail(Vector3 pPosition,Vector3 pNormal)
	{
		TronTrailSection section = new TronTrailSection(pPosition, Time.time);
		section.upDir = pNormal;
		sections.Enqueue(section);
		
		
	}
	
	
	void AddToTrail()
	{
		Vector3 position;
		Vector3 normal;
		
		Vector3 newPosition = transform.position;
		
		
		position = newPosition;
		
		normal = prevNormal*widthLength;
		
		prevNormal = normal.normalized;
		prevPosition = transform.position;
		
		
		// A section is added when the queue is empty or the position lies farther from the head
		// section than MinVertexDistance's length, which is about 0.17 for (0.1, 0.1, 0.1).
		if (sections.Count == 0 || (sections.Peek().point - position).sqrMagnitude > MinVertexDistance.sqrMagnitude)
		{	
			TronTrailSection section = new TronTrailSection();
			section.point = position;
			section.upDir = normal;
			// Times get a floor measured from startTrailFrame. After a start at 3.0,
			// Time.time 3.1 gives 3.1 + 0.2 = 3.3, while 3.5 gives 3.5.
			if(Time.time - startTrailFrame >0.2f)
				section.time = Time.time;
			else
				section.time = Time.time + 0.2f;
			sections.Enqueue(section);
		}
	}
	
	void RemoveLastFromTrail()
	{
		// update color
		if(sections.Count >=2)
		{
			// Once the head section's time has passed, the two middle palette entries turn opaque,
			// so the ribbon body shows while its ends keep their own alpha.
			if(Time.time>sections.Peek().time)
			{
				currColors[1].a = 1;
			}
			if(Time.time>sections.Peek().time+0.01f)
			{
				currColors[2].a = 1;
			}
		}
		
		// With no sections left and more than half a second past startTrailFrame, the trail hides
		// itself and clears the fade-out flag. Once per reset, it also drops the owner, the mesh
		// and isInit, so the next StartTrail starts fresh.
		if (sections.Count == 0)
		{
			if(Time.time>startTrailFrame+0.5f)
			{
				if(mRenderer.enabled == true)
				{
					mRenderer.enabled = false;
					currColors[1].a = 0;
					currColors[2].a = 0;
				}
				isTrailStopInquiring = false;
				
				if(trailOwner != null)
				{
				trailOwner = null;
				isInit = false;
				ReplaceMesh();
				initStartDistance();
				}
			}
			return;
		}
		// remove old positions
		while (sections.Count > 0 && Time.time - sections.Peek().time > maxTrailTime)
		{
			// The queue holds sections oldest first, so expired ones are always at the head.
			sections.Dequeue();
		}
	}
	
	
	void UpdateMesh()
	{
		Mesh mesh = filter.sharedMesh;
		mesh.Clear();
		
		// n sections give 2n vertices and 6(n-1) triangle indices; for example, 3 sections give 6
		// vertices and 12 indices.
		if (sections.Count < 2)
		{
			return;
		}
		
		TronTrailSection[] sectionsArray = sections.ToArray();
		
		Vector3[] verts = new Vector3[sections.Count*2];
        Color[] colors = new Color[sections.Count*2];
        Vector2[] uv = new Vector2[sections.Count*2];
		Vector2[] uv2 = new Vector2[sections.Count*2];
		int[] trianges = new int[2*3*(sections.Count-1)];
		

		
		Vector3 lastTangent = Vector3.zero;
		Vector3 lastRotationAxis = Vector3.zero;
		
		for (int i = 0; i < sections.Count; i++)
		{
			TronTrailSection section = sectionsArray[i];

			
			Vector3 tangent = Vector3.zero;

			if (i == 0)
			{
				// The tangent comes from neighbouring points, using both neighbours for interior
				// points, so the width direction follows the path's bend.
				tangent = sectionsArray[0].point - sectionsArray[1].point;
			}
			else if (i == sections.Count-1)
			{
				tangent = sectionsArray[i-1].point - sectionsArray[i].point;
			}
			else
			{
				tangent = (sectionsArray[i-1].point - sectionsArray[i].point) + (sectionsArray[i].point - sectionsArray[i+1].point);
			}

			Vector3 normal = Vector3.Cross(tangent, section.upDir);
			// The edge offset is slerped halfway from the previous section's offset, which smooths
			// twists; the first section blends with zero.
			Vector3 rotationAxis = MathEx.Vector3Slerp(lastRotationAxis, normal , 0.5f);
			
			verts[i*2+0] = section.point;
		    verts[i*2+1] = section.point + rotationAxis;
			
			uv[i*2+0] = new Vector2(0, 0);
            uv[i*2+1] = new Vector2(1, 0);

			uv2[i*2+0] = new Vector2(4.2f-(MathEx.inverseLerp(section.time, Time.time, 0.5f)- Time.time*fadeSpeed1)*fadeSpeed2, 0);
            uv2[i*2+1] = new Vector2(4.2f-(MathEx.inverseLerp(section.time, Time.time, 0.5f) - Time.time*fadeSpeed1)*fadeSpeed2, 1);
			
			// if matierial not additive, make transparency
			Color color = Color.Lerp(currColors[0], currColors[3], MathEx.inverseLerp(section.time, Time.time, 0.5f));
			
			// Non-additive materials get premultiplied color, so alpha 0.5 halves RGB; the
			// constant tint below is added afterwards.
			if (materialAdditive == false) 
			{
				color.r *= color.a;
				color.g *= color.a;
				color.b *= color.a;
			}
			color.r+=0.03f;
			color.g+=0.01f;
			color.b+=0.2f;
			
			
			colors[i*2+0] = color;
			colors[i*2+1] = color;
			
			// set triangle
			if (i > 0)
			{
				// Each pair of sections forms a quad of two triangles; for i = 1 the indices are
				// 0, 1, 3 and 3, 2, 0.
				trianges[(i-1)*2*3 + 0] = (i-1) * 2 + 0;
				trianges[(i-1)*2*3 + 1] = (i-1) * 2 + 1;
				trianges[(i-1)*2*3 + 2] = (i-0) * 2 + 1;

				trianges[(i-1)*2*3 + 3] = (i-0) * 2 + 1;
				trianges[(i-1)*2*3 + 4] = (i-0) * 2 + 0;
				trianges[(i-1)*2*3 + 5] = (i-1) * 2 + 0;
			}
			
			lastRotationAxis = rotationAxis;
			lastTangent = tangent;
		}
		

		mesh.vertices = verts;
        mesh.colors = colors;
        mesh.uv = uv;
		mesh.uv2 = uv2;
		mesh.triangles = trianges;
	}
  
	private void StopTrail()
	{
	}
	
	void OnDisable()
	{
		ReplaceMesh();
	}
	
	private void ReplaceMesh()
	{
		if (createdMesh != null)
		{
			Destroy(createdMesh);
		}
		createdMesh = new Mesh();
		GetComponent<MeshFilter>().sharedMesh = createdMesh;
	}
	
	/// <summary>
	/// This reads trailOwner, so StartTrail must have run since the last reset. The spacing
	/// threshold becomes minDistance times the square root of three, so 0.5 gives about 0.87.
	/// </summary>
	public void SetTime(float minDistance, float desiredTime, float tweenSpeed)
	{
		TronTrail trail = trailOwner.GetComponentInChildren<TronTrail>();
		
        maxTrailTime = desiredTime;
        MinVertexDistance.Set (minDistance, minDistance, minDistance);

        Debug.Log (Time.time);

        StartCoroutine (LerpToValues (desiredTime, tweenSpeed));
	}

    IEnumerator LerpToValues (float time, float speed)
    {
        // lerp rises by speed/time per second; with time 0.3 and speed 0.2 the loop lasts about
        // 1.5 seconds.
        float distance = 1.0f / (time / speed );
        float lerp = 0.0f;

        while ( lerp < 1.0f ) {
            lerp += distance * Time.deltaTime;

            Debug.Log (Time.time);
            yield return new WaitForEndOfFrame();
        }
    }

	/// <summary>
	/// Does nothing while fading out. Otherwise it resets to the blue palette with a transparent
	/// end, then seeds the queue with one section stamped now: the newest existing section, or one
	/// at the offset point when the queue is empty.
	/// </summary>
	public void StartTrail(float desiredTime, float fadeInTime)
	{
		if(!isInit)
		{
			Init();
		}
		if(!isTrailStopInquiring)
		{
			startTrailFrame = (int)Time.time;
			
			//blue
			currColors = colorBlue;
			currColors[3].a = 0;
			
			
			
			
			
			if (sections.Count != 0)
			{
				TronTrailSection[] sectionsArray = sections.ToArray();
				sections.Clear();
				TronTrailSection newSection = new TronTrailSection();
				newSection.point = sectionsArray[sectionsArray.Length-1].point;
				newSection.upDir = sectionsArray[sectionsArray.Length-1].upDir;
				newSection.time = Time.time;
				
				sections.Enqueue(newSection);
			}
			else
			{
				Vector3 shadowVertPosition = transform.TransformPoint(Vector3.up*widthLength);
				prevNormal = Vector3.down;
				prevPosition = shadowVertPosition;
				TronTrailSection newSection = new TronTrailSection();
				newSection.point = prevPosition;
				newSection.upDir = prevNormal;
				newSection.time = Time.time;
				sections.Enqueue(newSection);
			}
			
		}
	}
	
	/// <summary>
	/// Switches to white with a transparent start, and sets the flag that blocks StartTrail until
	/// RemoveLastFromTrail resets the trail.
	/// </summary>
	public void FadeOut(float fadeOutTime)
	{
		startTrailFrame = (int)Time.time;
		
		currColors = colorWhite;
		currColors[0].a = 0;
		
		isTrailStopInquiring = true;
	}
}
