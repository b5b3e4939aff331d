/*
 * Holds the struct declarations and identifiers of one scope and answers name lookups by linear
 * search in list order, so with duplicate names the earliest entry wins.
 */
using System.Collections.Generic;

namespace CaltaZa.Ast {
	public class Declares {
		public List<StructDeclare> StructList;
		public List<Identifier> IdentifierList;
		public Declares() {
			this.StructList = new List<StructDeclare>();
			this.IdentifierList = new List<Identifier>();
		}
		/// <summary>
		/// Uses case-sensitive ordinal string equality; a null typename matches only a struct whose
		/// Name is null.
		/// </summary>
		public bool ContainsTypeName(string typename) {
			foreach (StructDeclare item in this.StructList) {
				if (item.Name == typename) return true;
			}
			return false;
		}
		public bool ContainsIdentifierName(string name) {
			foreach (Identifier item in this.IdentifierList) {
				if (item.Name == name) return true;
			}
			return false;
		}
		public bool TryGetTypeName(string typename, out StructDeclare declare) {
			foreach (StructDeclare item in this.StructList) {
				if (item.Name == typename) {
					declare = item;
					return true;
				}
			}
			declare = null;
			return false;
		}
		public bool TryGetIdentifierName(string name, out Identifier identifier) {
			foreach (Identifier item in this.IdentifierList) {
				if (item.Name == name) {
					identifier = item;
					return true;
				}
			}
			identifier = null;
			return false;
		}
	}
}
