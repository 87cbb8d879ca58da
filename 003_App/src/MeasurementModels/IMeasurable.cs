/*
 * Adds a settable double Length to the IValued contract.
 */
using App.Core;

namespace MeasurementModels
{
    public interface IMeasurable : IValued
    {
        double Length { get; set; }
    }
}
