/*
 * xUnit tests that build scenes through the stub engine, start an EvolutionGrifo with SendMessage
 * and check what it keeps. They cover the generation counter, a full population sorted by fitness,
 * the best-ever grifo, Repeat, the strings TextManagerGrifo writes, fitness values, replication
 * and mutation bounds. Tests that need predictable breeding overwrite the static ParametrosGrifo
 * rates and restore them in finally blocks, so later tests read the usual values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene and ParametrosGrifo are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GrifoTests
{
    /// <summary>
    /// Objects are never removed from the static scene, and GameObject.Find returns the earliest
    /// object with a name. Each test therefore passes its own name.
    /// </summary>
    static EvolutionGrifo StartEvolution(string name)
    {
        GameObject systemManager = new GameObject(name);
        EvolutionGrifo evolution = systemManager.AddComponent<EvolutionGrifo>();
        systemManager.SendMessage("Start");
        return evolution;
    }

    /// <summary>
    /// The array length and the reported count must both equal individualsNumber. No slot may be
    /// null, and fitness may never rise from one index to the next, so the array is sorted best
    /// first. Equal neighbours pass.
    /// </summary>
    static void AssertFullAndSorted(GenerationGrifo generation)
    {
        Grifo[] grifos = generation.GetPopulation();
        Assert.Equal(ParametrosGrifo.individualsNumber, grifos.Length);
        Assert.Equal(ParametrosGrifo.individualsNumber, generation.GetCurrentPopulation());
        for (int i = 0; i < grifos.Length; i++)
        {
            Assert.NotNull(grifos[i]);
            if (i > 0) Assert.True(grifos[i - 1].GetFitness() >= grifos[i].GetFitness());
        }
    }

    /// <summary>
    /// A fresh Grifo's genes are overwritten through its genome, so fitness and mutation are
    /// checked on known values.
    /// </summary>
    static Grifo WithGenes(float calor, float presion)
    {
        Grifo grifo = new Grifo();
        grifo.GetGenoma().SetCalor(calor);
        grifo.GetGenoma().SetPresion(presion);
        return grifo;
    }

    [Fact]
    public void StartCreatesTheFirstGeneration()
    {
        EvolutionGrifo evolution = StartEvolution("start");

        Assert.Equal(0, evolution.generationNumber);
        AssertFullAndSorted(evolution.GetGeneration());
        // After sorting, index 0 holds the best, so at start the best-ever grifo must be that same
        // object.
        Assert.Same(evolution.GetGeneration().GetIndividuo(0), evolution.GetBestGenerationGrifo());
    }

    [Fact]
    public void IncreaseGenerationBreedsTheNextAndKeepsTheBestEver()
    {
        EvolutionGrifo evolution = StartEvolution("next");

        // Over five steps the best-ever fitness must never drop, and it must stay at least the
        // current generation's best.
        for (int step = 1; step <= 5; step++)
        {
            float bestBefore = evolution.GetBestGenerationGrifo().GetFitness();
            evolution.IncreaseGeneration();

            Assert.Equal(step, evolution.generationNumber);
            AssertFullAndSorted(evolution.GetGeneration());
            Assert.True(evolution.GetBestGenerationGrifo().GetFitness() >= bestBefore);
            Assert.True(evolution.GetBestGenerationGrifo().GetFitness() >= evolution.GetGeneration().GetBestGrifo().GetFitness());
        }
    }

    [Fact]
    public void RepeatStartsAgainWithANewPopulation()
    {
        EvolutionGrifo evolution = StartEvolution("repeat");
        evolution.IncreaseGeneration();
        evolution.IncreaseGeneration();
        // The old array is kept so that reference identity can show whether no object carried over
        // after Repeat.
        Grifo[] old = evolution.GetGeneration().GetPopulation();

        evolution.Repeat();

        Assert.Equal(0, evolution.generationNumber);
        AssertFullAndSorted(evolution.GetGeneration());
        Assert.DoesNotContain(evolution.GetGeneration().GetPopulation(), grifo => System.Array.IndexOf(old, grifo) >= 0);
        Assert.Same(evolution.GetGeneration().GetIndividuo(0), evolution.GetBestGenerationGrifo());
    }

    [Fact]
    public void TextsShowGenerationBestFitnessAndGrifos()
    {
        EvolutionGrifo evolution = StartEvolution("SystemManager");
        // "other" is an element name the test expects TextManagerGrifo to ignore, leaving its text
        // as set.
        string[] shown = { "generation", "fitness", "grifos", "other" };
        Text[] texts = new Text[shown.Length];
        for (int i = 0; i < shown.Length; i++)
        {
            GameObject textObject = new GameObject("Text " + shown[i]);
            texts[i] = textObject.AddComponent<Text>();
            texts[i].text = "unchanged";
            textObject.AddComponent<TextManagerGrifo>().showedElement = shown[i];
            textObject.SendMessage("Start");
        }
        evolution.IncreaseGeneration();
        foreach (Text text in texts) text.gameObject.SendMessage("Update");

        Assert.Equal(" nGenerations: 1", texts[0].text);
        // Values are rounded to four decimals by scaling. For example 4.33333 becomes 43333.3,
        // then rounds to 43333, then divides back to 4.3333.
        Assert.Equal(" Best Fitness: \n " + Mathf.Round(evolution.GetBestGenerationGrifo().GetFitness() * 10000) / 10000, texts[1].text);
        string[] lines = texts[2].text.Split('\n');
        // The test expects one more piece than there are grifos, and only the first
        // individualsNumber pieces are compared.
        Assert.Equal(ParametrosGrifo.individualsNumber + 1, lines.Length);
        Grifo[] grifos = evolution.GetGeneration().GetPopulation();
        for (int i = 0; i < grifos.Length; i++)
        {
            GenomaGrifo genoma = grifos[i].GetGenoma();
            // Each line has three spaces, a 1-based index, then calor, presion and fitness, each
            // rounded to four decimals.
            Assert.Equal("   Grifo " + (i + 1) + ":  " + Mathf.Round(genoma.GetCalor() * 10000) / 10000 + "  "
                + Mathf.Round(genoma.GetPresion() * 10000) / 10000 + "  ->  " + Mathf.Round(grifos[i].GetFitness() * 10000) / 10000, lines[i]);
        }
        Assert.Equal("unchanged", texts[3].text);
    }

    [Fact]
    public void FitnessFallsWithTheDistanceToTheTargets()
    {
        // Genes 2 and 1 must give 4.3333, within 0.0001.
        Grifo grifo = WithGenes(2, 1);
        grifo.EvaluateFitness();
        Assert.Equal(4.3333f, grifo.GetFitness(), 0.0001f);

        grifo = WithGenes(ParametrosGrifo.bestGen1, ParametrosGrifo.bestGen2);
        grifo.EvaluateFitness();
        Assert.Equal(ParametrosGrifo.bestFitness, grifo.GetFitness());

        // Both genes at maxGenValue must score exactly 0.
        grifo = WithGenes(ParametrosGrifo.maxGenValue, ParametrosGrifo.maxGenValue);
        grifo.EvaluateFitness();
        Assert.Equal(0f, grifo.GetFitness());
    }

    [Fact]
    public void ReplicationCopiesAGenePairOfThePreviousGeneration()
    {
        double crossoverRate = ParametrosGrifo.crossoverRate, mutationsRate = ParametrosGrifo.mutationsRate;
        // With both rates at 0, every child must carry a parent's gene pair unchanged, which the
        // next loop checks by value.
        ParametrosGrifo.crossoverRate = 0;
        ParametrosGrifo.mutationsRate = 0;
        try
        {
            GenerationGrifo previous = new GenerationGrifo();
            GenerationGrifo next = new GenerationGrifo(previous);

            foreach (Grifo grifo in next.GetPopulation())
            {
                Assert.Contains(previous.GetPopulation(), parent =>
                    parent.GetGenoma().GetCalor() == grifo.GetGenoma().GetCalor()
                    && parent.GetGenoma().GetPresion() == grifo.GetGenoma().GetPresion());
            }

            // Rank selection gives the last index a weight of 1 in 55, so over 1000 draws it is picked.
            GenomaGrifo worst = previous.GetIndividuo(ParametrosGrifo.individualsNumber - 1).GetGenoma();
            bool worstPicked = false;
            // The loop stops at the first of up to 100 new generations that contains the worst
            // parent's gene pair, compared by value.
            for (int i = 0; i < 100 && !worstPicked; i++)
            {
                worstPicked = System.Array.Exists(new GenerationGrifo(previous).GetPopulation(), grifo =>
                    grifo.GetGenoma().GetCalor() == worst.GetCalor() && grifo.GetGenoma().GetPresion() == worst.GetPresion());
            }
            Assert.True(worstPicked);
        }
        finally
        {
            // Restoring in finally runs even when an assert fails, since the rates are static and
            // shared by every test.
            ParametrosGrifo.crossoverRate = crossoverRate;
            ParametrosGrifo.mutationsRate = mutationsRate;
        }
    }

    [Fact]
    public void MutationKeepsAGeneBetweenHalfAndOneAndAHalfTimesItsValue()
    {
        double mutationsRate = ParametrosGrifo.mutationsRate;
        // A rate of 1 makes each call mutate. Calor 2 must then land in [1, 3], half to one and a
        // half times its value.
        ParametrosGrifo.mutationsRate = 1;
        try
        {
            for (int i = 0; i < 20; i++)
            {
                Grifo grifo = WithGenes(2, 4);
                grifo.Mutate();
                Assert.InRange(grifo.GetGenoma().GetCalor(), 1f, 3f);
                // 4 * 1.5 is above maxGenValue, so the top is capped there.
                Assert.InRange(grifo.GetGenoma().GetPresion(), 2f, ParametrosGrifo.maxGenValue);
            }
            Grifo zero = WithGenes(0, 0);
            // The test expects genes of 0 to stay exactly 0, which fits a change scaled by the
            // gene's own value.
            zero.Mutate();
            Assert.Equal(0f, zero.GetGenoma().GetCalor());
            Assert.Equal(0f, zero.GetGenoma().GetPresion());
        }
        finally
        {
            ParametrosGrifo.mutationsRate = mutationsRate;
        }
    }
}
