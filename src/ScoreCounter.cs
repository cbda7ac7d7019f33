using UnityEngine;

public class ScoreCounter : MonoBehaviour
{
    protected int CurrentScore { get { return _currentScore; } }

    //Desired duration of transition
    public float transitionDuration = 2.0f;

    public int targetScore;

    //Internal vars
    int _startingScore;
    int _currentScore;
    int _targetScore;
    float _transitionProgress;

    void Start()
    {
        UpdateScore();
    }

    void Update()
    {
        //Transition vars have changed, update
        if (_targetScore != targetScore) { UpdateScore(); }

        //if not completely transitioned:
        if (_transitionProgress < transitionDuration)
        {
            //Progress Lerp based on time
            _currentScore = Mathf.FloorToInt(Mathf.Lerp(_startingScore, _targetScore,
                                                        _transitionProgress/transitionDuration));

            _transitionProgress += Time.deltaTime;
            // Snapping here makes the final value exact, because the lerp factor stays below 1 on
            // the last step.
            if (_transitionProgress >= transitionDuration) { _currentScore = _targetScore; }
        }
    }

    void UpdateScore()
    {
        //reset progress, grab starting score
        _targetScore = targetScore;
        _transitionProgress = 0f;
        // Starts from the displayed value, not the old target.
        _startingScore = CurrentScore;
    }
}
