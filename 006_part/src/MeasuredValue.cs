/*
 * Holds a long key and a double score; only the constructor rounds the score to five decimal
 * places, and the public setters store later values unrounded.
 */
using System;

public class MeasuredValue
{
    private long key;
    private double score;

    public MeasuredValue(long key, double score)
    {
        this.Key = key;
        this.Score = Math.Round(score, 5);
    }

    public long Key
    {
        get
        {
            return this.key;
        }
        set
        {
            this.key = value;
        }
    }

    public double Score
    {
        get
        {
            return this.score;
        }
        set
        {
            this.score = value;
        }
    }
}
