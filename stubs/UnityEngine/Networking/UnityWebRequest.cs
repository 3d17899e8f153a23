// Stand-in for Unity's UnityEngine.Networking namespace: the game's files import it (using UnityEngine.Networking)
// but call nothing in it, so it holds only the type that makes the namespace exist.
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
