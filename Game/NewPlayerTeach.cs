/// <summary>
/// Holds one new-player tutorial step: the step, its text, a button flag and an optional delay.
/// </summary>
public class NewPlayerTeach {
    public bool isButton = true;
    public float delayTime = 0.0f;
    public NewPlayerTeachStep step;
    public string text;

    public NewPlayerTeach(bool isb, NewPlayerTeachStep tstep, string ttext, float _delaytime = 0.0f) {
        isButton = isb;
        step = tstep;
        text = ttext;
        delayTime = _delaytime;
    }
}
