/*
 * Attribute that stores the string given to its constructor and returns it unchanged through the
 * read-only Category property.
 */
using System;
using Core;
namespace App.Metadata;

    public class CategoryAttribute : Attribute, IDescribed2, IDescribable
    {
        private readonly string category;

        public virtual string Category => this.category;

        public CategoryAttribute(string prefixCode) => this.category = prefixCode;
    }
