using UnityEngine;

public class GameScene : MonoBehaviour {

	public GameScene () {
	
	}

    /// <summary>
    /// Subclasses that override Start must call base.Start, or InitScreen is skipped.
    /// </summary>
    protected virtual void  Start()
    {
        InitScreen();
    }

	// Update is called once per frame
    protected virtual void Update()
    {
	
	}

    public virtual void InitScreen()
    {
 
    }
}
