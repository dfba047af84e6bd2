/// <summary>
/// Holds one achievement's name, description and progress pair, and formats them as text. ToString
/// caps the shown count at the required amount, so progress 7 of 5 prints as (5/5).
/// </summary>
public class Achievement {
    public string name;
    public string description;
    public int currentProgress;
    public int requiredProgress;

    public Achievement(string n, string d, int c, int r) {
        name = n;
        description = d;
        currentProgress = c;
        requiredProgress = r;
    }

    public override string ToString() {
        if (currentProgress < requiredProgress) {
            return name + ": " + description + " (" + currentProgress + "/" + requiredProgress + ")";
        } else {
            return name + ": " + description + " (" + requiredProgress + "/" + requiredProgress + ")";
        }
    }
}
