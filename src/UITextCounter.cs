/*
 * Animates a child UILabel's number toward data each frame, formatted through prefix; the first
 * set of data, or a ResetData call, jumps straight there.
 */
using UnityEngine;

public class UITextCounter : MonoBehaviour
{
	public string prefix = "{0}";
	public float speed = 5;

	float mCurData;
	int mData;
	UILabel mLabel;

	bool mInited;

	public int data
	{
		get
		{
			return mData;
		}
		set
		{
			if(!mInited)
			{
				ResetData(value);
			}
			else
			{
				mData = value;
			}		
		}
	}

	void Awake()
	{
		mLabel = GetComponentInChildren<UILabel>();
	}

	public void ResetData(int v)
	{
		mInited = true;
		mCurData = mData = v;
		mLabel.text = string.Format(prefix, Mathf.RoundToInt(mCurData));
	}

	// Update is called once per frame
	void Update () 
	{
		// Step scales with the gap but is at least 0.8: a gap of 100, speed 5 and deltaTime 0.02
		// give a step of 10.
		mCurData = Mathf.MoveTowards(mCurData, data, Mathf.Max(0.8f, Time.deltaTime * Mathf.Abs(data - mCurData) * speed));
		if(Mathf.Abs(mCurData - data) < 0.5f)
		{
			mCurData = data;
		}
		mLabel.text = string.Format(prefix, Mathf.RoundToInt(mCurData));
	}
}
