/*
 * Holds the list item's MovieButton so that MoviePanel can initialize it.
 */
using UnityEngine;

public class MovieScrollContainer : MonoBehaviour
{
    public MovieButton movieButton;

    public MovieButton GetMovieButton()
    {
        return this.movieButton;
    }
}
