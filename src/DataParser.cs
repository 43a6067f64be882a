/*
 * Holds two private separator constants, ';' in outSeparanor and '|' in innerSeparanor.
 */
using UnityEngine;

public class DataParser
{
    const char outSeparanor = ';';
    const char innerSeparanor = '|';
}
