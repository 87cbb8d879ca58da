/*
 * Attribute that stores the params array as passed; Disciplines returns that same array, which is
 * empty when no arguments are given.
 */
using System;
using Core;
namespace App.Metadata;

    public class DisciplinesAttribute : Attribute, IDescribed2, IDescribable
    {
        private readonly string[] disciplines;

        public virtual string[] Disciplines => this.disciplines;

        public DisciplinesAttribute(params string[] disciplines) => this.disciplines = disciplines;
    }
