/*
 * Sets the star-total label to the given text.
 */
using UnityEngine;
using UnityEngine.UI;
public class TotalStarsUI : MonoBehaviour
{
    public Text stars;

    public void UpdateText(string text)
    {
        stars.text = text;
    }
}
