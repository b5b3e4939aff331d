/*
 * Searches several Declares scopes in list order and returns the first match, so an earlier scope
 * shadows a later one that holds the same name.
 */
using System.Collections.Generic;

namespace CaltaZa.Ast {
	public class DeclaresList {
		public List<Declares> Declares;
		public DeclaresList() {
			this.Declares = new List<Declares>();
		}
		public bool ContainsTypeName(string typename) {
			foreach (Declares item in this.Declares) {
				if (item.ContainsTypeName(typename)) return true;
			}
			return false;
		}
		public bool ContainsIdentifierName(string name) {
			foreach (Declares item in this.Declares) {
				if (item.ContainsIdentifierName(name)) return true;
			}
			return false;
		}
		public bool TryGetTypeName(string typename, out StructDeclare declare) {
			foreach (Declares item in this.Declares) {
				if (item.TryGetTypeName(typename, out declare)) return true;
			}
			// Reached on an empty list or when no scope matches; declare is then null and the
			// result is false.
			declare = null;
			return false;
		}
		public bool TryGetIdentifierName(string name, out Identifier identifier) {
			foreach (Declares item in this.Declares) {
				if (item.TryGetIdentifierName(name, out identifier)) return true;
			}
			identifier = null;
			return false;
		}
	}
}
