using UnityEngine;
using UnityEngine.SceneManagement;


//Script que maneja la evolución y la poblacion:
public class EvolutionGrifo : MonoBehaviour
{
    //Numero de generacion:
    public int generationNumber;
    //Objeto generación:
    public GenerationGrifo generation;
    //El mejor individuo de todas las generaciones:
    public Grifo bestGrifo;

    /// <summary>
    /// Unity calls this once before the first frame, so the text managers can read a full first
    /// generation from their own Start onward.
    /// </summary>
    void Start()
    {
        //Primero se crea la primera generación y se le asigna el mejor grifo a la variable:
        generation = new GenerationGrifo();
        bestGrifo = generation.GetBestGrifo();
        
    }

    //Metodo que aumenta en un punto la generación actual y además crea la siguiente generación:
    public void IncreaseGeneration()
    {
        // The counter only counts steps since the last Repeat; it does not check generationsMax.
        generationNumber++;
        // The new generation is bred from the current one before the reference is replaced,
        // because the constructor selects parents from the old population.
        generation = new GenerationGrifo(generation);
        //El mejor grifo es actualizado si en la nueva generación los resultados son mejores:
        if(generation.GetBestGrifo().GetFitness() > bestGrifo.GetFitness())
        {
            // The best is replaced only on a strictly higher fitness, so on a tie the older
            // individual is kept.
            bestGrifo = generation.GetBestGrifo();
        }
    }

    /// <summary>
    /// Restarts from scratch: the counter goes to zero and a fresh random population is created, so
    /// the previous best is dropped too.
    /// </summary>
    public void Repeat()
    {
        generationNumber = 0;
        generation = new GenerationGrifo();
        bestGrifo = generation.GetBestGrifo();
    }

    //Metodo que devuelve la actual generación:
    public GenerationGrifo GetGeneration()
    {
        return generation;
    }

    //Metodo que devuelve el mejor grifo de todas las generaciones:
    public Grifo GetBestGenerationGrifo()
    {
        return bestGrifo;
    }
}


/// <summary>
/// The grifos array is kept in descending order of fitness, so index 0 is always the best and the
/// rank-based selection depends on that order.
/// </summary>
public class GenerationGrifo
{
    //Array que contiene los individuos de la generación:
    public Grifo[] grifos = new Grifo[ParametrosGrifo.individualsNumber];
    //Contador de los Individuos de la generación:
    public int currentPop;

    //Contructor por defecto:
    public GenerationGrifo()
    {
        for(int i=0; i<ParametrosGrifo.individualsNumber; i++)
        {
            // Each random individual is inserted in sorted position, not simply appended.
            AddByFitness(new Grifo());
            currentPop++;
        }
    }

    //Constructor que, gracias a la anterior generacion, se crea con mecanismo genetico:
    public GenerationGrifo(GenerationGrifo anteriorGen)
    {
        for(int i=0; i<ParametrosGrifo.individualsNumber; i++)
        {
            Grifo newGrifo;
            //Se generan los nuevos grifos en base a las proporciones dadas por el crossoverRate:
            if(Random.value < ParametrosGrifo.crossoverRate)
            {              
                // Both parents come from the previous generation, which is complete and sorted,
                // never from the one still being filled.
                Grifo father = Selection(anteriorGen);
                Grifo mother = Selection(anteriorGen);

                //Se realiza la selección de nuevo hasta que sea un individuo diferente:
                while(father == mother)
                {
                    // Parents are compared by reference, so this needs at least two individuals;
                    // with one it would never end.
                    mother = Selection(anteriorGen);
                }
                //Se crea el nuevo individuo con los mecanismos de crossover:
                newGrifo = new Grifo(father.GetGenoma(), mother.GetGenoma());
            }
            else
            {
                Grifo father = Selection(anteriorGen);
                //Se crea el nuevo individuo con el mecanismo de replicación:
                newGrifo = new Grifo(father.GetGenoma());
            }
            //El nuevo grifo es introducido dentro de la generación, se le aplican los mecanismos genéticos:
            AddByFitness(newGrifo);
            //Se aumenta en 1 la cantidad de grifos:
            currentPop++;
        }
    }

    //Metodo de selección: 
    private Grifo Selection(GenerationGrifo generation)
    {
        //Se calcula la suma total del ranking de los individuos:
        int totalRanking = ParametrosGrifo.individualsNumber*(ParametrosGrifo.individualsNumber+1)/2;

        //Se selecciona un numero aleatorio de 1 a la suma total del ranking como valor "ideal":
        int ideal = UnityEngine.Random.Range(1, totalRanking + 1);
        //Se inicializan variables que usaremos para calcular el individuo resultado de la selección:
        int actualGrifo = 0;
        // Index 0 gets the weight individualsNumber and the last index gets 1. With 10 individuals
        // the total is 55, so the best is picked about 10 times in 55 and the worst about 1 in 55.
        int ranking = ParametrosGrifo.individualsNumber;
        int sumDeRankings = 0;


        // Example with 10 individuals: for ideal 15, the first pass gives a sum of 10, and the
        // second moves to index 1 with a sum of 19, so index 1 is returned. An ideal of 1 to 10
        // returns index 0, and only 55 returns the last index.
        while(sumDeRankings < ideal)
        {
            // The index is not advanced on the first pass, so the first weight belongs to index 0.
            if(ranking != ParametrosGrifo.individualsNumber ){
                    actualGrifo++;
            }

            sumDeRankings += ranking;
            ranking--;
        }
        return generation.GetIndividuo(actualGrifo);
    }

    //Metodo que inserta en la generación a un nuevo individuo en base a su fitness:
    void AddByFitness(Grifo newGrifo)
    {  
        // The result is built in a new array and then swapped in; the existing individuals shift
        // one place to make room for the new one.
        Grifo[] memoryGrifos = new Grifo[ParametrosGrifo.individualsNumber];
        int addNum = 0;

        for (int i = 0; i < memoryGrifos.Length; i++)
        {
            if(grifos[i] != null)
            {
                // The new individual goes before the first one with a strictly lower fitness, so
                // on a tie the existing individuals stay ahead of it.
                if(addNum == 0 && grifos[i].GetFitness() < newGrifo.GetFitness())
                {
                    memoryGrifos[i] = newGrifo;
                    addNum ++;
                }
                memoryGrifos[i+addNum] = grifos[i];
            }
            else
            {
                // On reaching the first empty slot, the loop stops if the new individual was
                // already placed. Otherwise the new individual is the lowest so far and goes at
                // the end.
                if(i != 0 && addNum != 0)
                {
                    break;
                }
                memoryGrifos[i+addNum] = newGrifo;
                break;
            }
        }

        SetPopulation(memoryGrifos);
    }

    //Metodos getters y setters básicos:
    public Grifo GetBestGrifo()
    {
        return grifos[0];
    }
    public Grifo GetIndividuo(int i)
    {
        return grifos[i];
    }
    public int GetCurrentPopulation()
    {
        return currentPop;
    }
    public Grifo[] GetPopulation()
    {
        return grifos;
    }
    public void SetPopulation(Grifo[] gr)
    {
        grifos = gr;
    }
}
