using UnityEngine;

//Clase estatica que contiene todos los valores modificables que modifican el programa en su totalidad:
public static class ParametrosGrifo
{
    //Numero de individuos:
    public static int individualsNumber = 10;

    //Numero maximo de generaciones:
    public static int generationsMax = 20;

    //Probabilidad de mutación (número del 1 al 0):
    public static double mutationsRate = 0.2;

    //Chop en las mutaciones (valor de 1 a 100):
    public static double mutationChop = 1;

    //Probabilidad de Crossover (1 a 0);
    public static double crossoverRate = 0.6;

    //Mejor fitness:
    public static float bestFitness = 5;

    //Los mejores valores de cada gen:
    public static float bestGen1 = 1.5f;
    /// <summary>
    /// Both targets must lie between 0 and maxGenValue, or the fitness normalisation in Grifo no
    /// longer reaches 0 to bestFitness.
    /// </summary>
    public static float bestGen2 = 1;

    //Valor máximo que pueden alcanzar los genes del grifo:
    public static float maxGenValue = 5;
}
