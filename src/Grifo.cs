using UnityEngine;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;

public class Grifo {

	//Fitness del Grifo:
	public float fitness;
    //Genoma (dos genes):
    public GenomaGrifo genoma = new GenomaGrifo();
    //Variables auxiliares para evaluar el fitness:
    float diferenciaCalor;
    float diferenciaPresion;

    //Peor resultado posible de cada gen (resultado máximo que éstos pueden aumentar):
    float maxCalor = Mathf.Abs(ParametrosGrifo.bestGen1 - ParametrosGrifo.maxGenValue);
    float maxPresion = Mathf.Abs(ParametrosGrifo.bestGen2 - ParametrosGrifo.maxGenValue);

    //Constructor por defecto:
    public Grifo()
    {
        // maxGenValue is a float, so the float overload is used and both ends of the range can be
        // returned.
        genoma.SetCalor(Random.Range(0, ParametrosGrifo.maxGenValue));
        genoma.SetPresion(Random.Range(0, ParametrosGrifo.maxGenValue));

        EvaluateFitness();
    }

    //Replicate:
    public Grifo(GenomaGrifo father)
    {
        genoma.SetCalor(father.GetCalor());
        genoma.SetPresion(father.GetPresion());
     
        // Mutation runs before evaluation, so the stored fitness matches the mutated genes.
        Mutate();
        EvaluateFitness();
    }

    //Crossover Random:
    public Grifo(GenomaGrifo father , GenomaGrifo mother)
    {
        if(Random.value < 0.5)
        {
            genoma.SetCalor(father.GetCalor());
            genoma.SetPresion(mother.GetPresion());  
        }
        else
        {
            genoma.SetCalor(mother.GetCalor());
            genoma.SetPresion(father.GetPresion());
        }

        Mutate();
        EvaluateFitness();
    }

    //Metodo que extrae la diferencia entre la condición idonea de los genes (bestGen) y los valores de éste:
    void EvaluateGenes()
    {
        diferenciaCalor = Mathf.Abs(ParametrosGrifo.bestGen1 - genoma.GetCalor());
        diferenciaPresion = Mathf.Abs(ParametrosGrifo.bestGen2 - genoma.GetPresion());
    }

    //Metodo que evalua el fitness dependiendo de la diferencia entre los genes del grifo (Genoma) y los genes idóneos (bestGen):
   public void EvaluateFitness()
   {
       EvaluateGenes();
       float totalDiference = diferenciaCalor + diferenciaPresion;
       // The summed distance is doubled and then clamped, so any total distance of half of
       // totalMax or more gives a fitness of 0.
       totalDiference *= 2;
       float totalMax = maxCalor + maxPresion;

       if(totalDiference > totalMax){ totalDiference = totalMax;}
       // This maps the distance linearly onto the range 0 to bestFitness. Example with the
       // defaults: for genes 2 and 1, the distance is (0.5+0)*2 = 1, so the fitness is
       // (7.5-1)*5/7.5 ≈ 4.333.
       fitness = (totalDiference - totalMax) * ParametrosGrifo.bestFitness / -totalMax;
       
   }


    //Metodo que muta el grifo, dependiendo el valor del gen y el valor de mutación:
    public void Mutate()
    {
        EvaluateGenes();

        //Probabilidad de que ocurra una mutación:
        if(Random.value < ParametrosGrifo.mutationsRate)
        {
            //Se calcula la mitad del valor del gen:
            float halfGen = genoma.GetCalor()-genoma.GetCalor()/2;

            //Se calcula el aumento y/o descenso en espejo:
            float maxNumbre = halfGen * 3 > ParametrosGrifo.maxGenValue ? ParametrosGrifo.maxGenValue : halfGen * 3;
            // The new value lies between half and one and a half times the old one, capped at
            // maxGenValue. Example: 4 becomes a value between 2 and 5. A gene at 0 stays at 0.
            genoma.SetCalor(Random.Range(halfGen, maxNumbre));
        } 

        //Aplica exactamente lo mismo para el gen de presión:
        if(Random.value < ParametrosGrifo.mutationsRate)
        {
            float halfGen = genoma.GetPresion()-genoma.GetPresion()/2;

            float maxNumbre = halfGen *3 > ParametrosGrifo.maxGenValue ? ParametrosGrifo.maxGenValue : halfGen *3;
            genoma.SetPresion(Random.Range(halfGen, maxNumbre));
        } 
    }
    
    //Metodos Getters and setters básicos del Grifo:
    public float GetFitness()
    {
        return fitness;
    }

    public void SetFitness(float newFitness)
    {
        fitness = newFitness;
    }

    public GenomaGrifo GetGenoma()
    {
        return genoma;
    }
}
