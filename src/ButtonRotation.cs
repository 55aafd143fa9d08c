using UnityEngine;

public class ButtonRotation : MonoBehaviour
{
    //Inspector window 에서 수정할 값
    public float rotationValue = -20f;    // 왼쪽, 오른쪽 틸팅 각도
    public float time = 0.5f;            // 이동 시간

    void Start()
    {
        // Starts tilted to the opposite side. With -20, it starts at +20, so the ping-pong swings
        // evenly between +20 and -20 every 0.5 seconds.
        this.gameObject.transform.Rotate(new Vector3(0, 0, -rotationValue));

        // iTween.RotateTo를 추가 해준다. z축에 대해서 rotationValue까지 time 시간만큼 회전하고, loop를 왔다갔다 해주며, easeType은 linear로 한다.
        iTween.RotateTo(this.gameObject, iTween.Hash("z", rotationValue, "time", time, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
