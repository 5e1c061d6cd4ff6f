/*
 * Switches the game to the scene at build index 1 whenever FooBar is called.
 */
using UnityEngine;

public class ChangeScene : MonoBehaviour
{
    
    
    public virtual void FooBar(int baz)
    {
        Application.LoadLevel(1);
    }
}
