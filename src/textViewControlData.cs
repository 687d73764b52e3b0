using UnityEngine;

/// <summary>
/// One line of a textViewControl table: three portraits, a sound, a name and the text.
/// </summary>
public class textViewControlData
{
	public class textViewControlDataImage
	{
		public string	image = string.Empty;
		public Vector3	pos;
		public Vector3	scale;
		public float	rot;
		public bool		posover;
	}

	public textViewControlDataImage[]	image;
	public string	sound;
	public string	name;
	public string	text;

	public textViewControlData()
	{
		image = new textViewControlDataImage[3];
		for(int i = 0; i < 3; i++){
			image[i] = new textViewControlDataImage();
		}
		sound	= string.Empty;
		name	= string.Empty;
		text	= string.Empty;
	}
}
