// Stand-in for the ParticleSystem library's SimpleParticleEngine: a trail of small particles
// left at the emitter's location, each drifting a little and fading out.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ParticleSystem
{
    public class SimpleParticleEngine
    {
        private const int LifeTime = 20;
        private static readonly Random random = new Random();

        private class Particle
        {
            public Vector2 Position, Velocity;
            public float Size;
            public int Age;
            public Color Color;
        }

        private readonly List<Particle> particles = new List<Particle>();
        private readonly Texture2D texture;
        private readonly int minSize, maxSize, perUpdate;
        private readonly bool randomColors, fade;
        private readonly Color color;

        public Vector2 EmitterLocation { get; set; }

        /// <summary>Each update sends out perUpdate particles from minSize to maxSize pixels
        /// wide.</summary>
        public SimpleParticleEngine(Texture2D texture, Vector2 location, int minSize, int maxSize, int perUpdate, bool randomColors, Color color, bool fade)
        {
            this.texture = texture;
            EmitterLocation = location;
            this.minSize = minSize;
            this.maxSize = maxSize;
            this.perUpdate = perUpdate;
            this.randomColors = randomColors;
            this.color = color;
            this.fade = fade;
        }

        public void Update()
        {
            for (int i = 0; i < perUpdate; i++)
                particles.Add(new Particle
                {
                    Position = EmitterLocation,
                    Velocity = new Vector2((float)random.NextDouble() - 0.5f, (float)random.NextDouble() - 0.5f),
                    Size = random.Next(minSize, maxSize + 1),
                    Color = randomColors ? new Color(random.Next(256), random.Next(256), random.Next(256)) : color
                });
            foreach (Particle particle in particles)
            {
                particle.Age++;
                particle.Position += particle.Velocity;
            }
            particles.RemoveAll(p => p.Age >= LifeTime);
        }

        /// <summary>Draws into a batch the caller has begun.</summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            Vector2 origin = new Vector2(texture.Width, texture.Height) / 2f;
            foreach (Particle particle in particles)
            {
                float alpha = fade ? 1f - (float)particle.Age / LifeTime : 1f;
                spriteBatch.Draw(texture, particle.Position, null, particle.Color * alpha, 0f, origin, particle.Size / texture.Width, SpriteEffects.None, 0f);
            }
        }
    }
}
