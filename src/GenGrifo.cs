using UnityEngine;


//Clase que contiene cada gen que posee cada grifo (y que podría servir para otros):
public class GenGrifo
{
    /// <summary>
    /// The numeric value of the gene; GenomaGrifo keeps it between 0 and maxGenValue.
    /// </summary>
    public float value;
    /// <summary>
    /// A label only; no shown code reads it to change behaviour.
    /// </summary>
    public string name;

    //Constructor:
    public GenGrifo(float v, string n)
    {
        value = v;
        name = n;
    }

    //Todos los métodos de ésta clase giran entorno al valor (value) y al nombre del gen (name):

    //Getters y setters básicos:
    public float GetValue()
    {
        return value;
    }

    public void SetValue(float newValue)
    {
        value = newValue;
    }

    public string GetName()
    {
        return name;
    }
}
