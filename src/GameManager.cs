using UnityEngine;

/// <summary>
/// A plain class, not a MonoBehaviour, so its fields live for the whole run across scene loads.
/// </summary>
public class GameManager
{
    //instance 접근 public
    //Instance 자기 자신 접근
    //get으로 반환해줌
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }

            return instance;
        }
    }

    //GameManager는 오직 하나여야 하기 때문에 생성자 호출을 막음

    private static GameManager instance;

    public bool JugActive = false;

    private  GameManager(){ }
}
