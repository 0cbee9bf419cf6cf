using UnityEngine;
using UnityEngine.UI;

namespace IxneLor{	public class sellario_Loading : sellario_ProgressBar	{		void Start ()		{			Initialize ();			SetText ();			sellario_SceneManager.LoadLevelAsync ();		}		void Update ()		{			float displayProgress = sellario_SceneManager.GetProgress ();			SetProgress (displayProgress);		}	}}
