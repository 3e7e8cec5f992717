/*
 * Exception type that carries only a caller-supplied message.
 */
using System;

namespace Classes.Excepciones
{
    class Excepcion_enclitico : Exception
    {
        public Excepcion_enclitico(String msg) : base(msg)
        {
        }
    }
}
